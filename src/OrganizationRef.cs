using System;
using Newtonsoft.Json;

/// <summary>
/// A reference to an organization, by its name; an empty one names none.
/// </summary>
[Serializable]
public class OrganizationRef
{
    public string name;

    public OrganizationRef()
    {
    }

    public OrganizationRef(OrganizationRef other)
    {
        name = other.name;
    }

    [JsonIgnore]
    public string Name
    {
        get { return name; }
    }

    [JsonIgnore]
    public Organization Org
    {
        get { return Organization.Find(name); }
    }

    /// <summary>
    /// Whether the organization is the one of that name or part of it.
    /// </summary>
    public bool IsPartOf(string orgName)
    {
        Organization org = Org;
        return org != null && org.IsPartOf(orgName);
    }

    public void ChangeAttitude(float amount, int personUID, bool spread)
    {
        Organization org = Org;
        if (org != null)
        {
            org.ChangeAttitude(amount, personUID, spread);
        }
    }
}
