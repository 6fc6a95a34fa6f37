using System;
using System.Linq;

/// <summary>
/// A list of typed-value sets.
/// </summary>
[Serializable]
public class WariantFList : FList<Wariant>
{
    public WariantFList()
    {
    }

    /// <summary>
    /// A list of its own, with copies of the sets.
    /// </summary>
    public WariantFList(WariantFList other)
    {
        items = other.Select(w => new Wariant(w)).ToList();
    }

    public override string ToString()
    {
        return string.Join("; ", this.Select(w => w.name));
    }
}
