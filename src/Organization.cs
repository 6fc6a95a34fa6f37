using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// An organization of the world (a government, a company, a gang), read from the organizations
/// asset, where an organization that is part of another is its child.
/// </summary>
public class Organization : MonoBehaviour
{
    private const string DbPath = "Database/System/Organizations";

    public Sprite icon;

    public Sprite Icon
    {
        get { return icon; }
    }

    /// <summary>
    /// The organization of that name, or null.
    /// </summary>
    public static Organization Find(string name)
    {
        if (string.IsNullOrEmpty(name))
        {
            return null;
        }
        foreach (Organization org in Preloader.LoadGameObject(DbPath).GetComponentsInChildren<Organization>(true))
        {
            if (org.name == name)
            {
                return org;
            }
        }
        return null;
    }

    public bool IsPartOf(string orgName)
    {
        for (Transform t = transform; t != null; t = t.parent)
        {
            if (t.name == orgName && t.GetComponent<Organization>() != null)
            {
                return true;
            }
        }
        return false;
    }
}
