using System;
using System.Collections.Generic;

/// <summary>
/// A kind of person that the pool generates: the names to pick from and the organization.
/// </summary>
[Serializable]
public class PersonSet
{
    public string name;
    public List<string> names = new List<string>();
    public OrganizationRef org;
}
