using System;
using System.Linq;

/// <summary>
/// A list of person references.
/// </summary>
[Serializable]
public class PersonRefFList : FList<PersonRef>
{
    /// <summary>
    /// A list of its own, with references of its own.
    /// </summary>
    public PersonRefFList Clone()
    {
        var clone = new PersonRefFList();
        clone.AddRange(this.Select(p => new PersonRef(p)));
        return clone;
    }
}
