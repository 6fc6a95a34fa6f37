using System;

/// <summary>
/// A guid, kept as its string.
/// </summary>
[Serializable]
public class GuidContext
{
    public string strGuid = Guid.NewGuid().ToString();

    public GuidContext()
    {
    }

    public GuidContext(GuidContext other)
    {
        strGuid = other.strGuid;
    }

    /// <summary>
    /// Takes a new guid.
    /// </summary>
    public void Reset()
    {
        strGuid = Guid.NewGuid().ToString();
    }
}
