using System;

/// <summary>
/// A reference to a tutorial, by its name.
/// </summary>
[Serializable]
public class TutorialRef
{
    public string name;

    public override string ToString()
    {
        return name;
    }
}
