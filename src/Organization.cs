using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// An organization of the world (a government, a company, a gang), read from the organizations
/// asset.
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
        Transform org = Preloader.LoadGameObject(DbPath).transform.Find(name);
        return org == null ? null : org.GetComponent<Organization>();
    }
}
