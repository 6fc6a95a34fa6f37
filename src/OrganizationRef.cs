using System;

/// <summary>
/// A reference to an organization, by its name; an empty one names none.
/// </summary>
[Serializable]
public class OrganizationRef
{
    public string name;

    public Organization Org
    {
        get { return Organization.Find(name); }
    }
}
