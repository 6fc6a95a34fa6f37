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
    /// <summary>
    /// The organization's attitude to the player at the start of a game, from -1 (hostile) to 1
    /// (friendly).
    /// </summary>
    public float attitude;

    public Sprite Icon
    {
        get { return icon; }
    }

    /// <summary>
    /// The attitude to the player in the game being played.
    /// </summary>
    public float Attitude
    {
        get
        {
            float value;
            return Game.personPool.data.attitudes.TryGetValue(name, out value) ? value : attitude;
        }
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

    /// <summary>
    /// Changes the attitude to the player (within -1 to 1) for what the person did; spreading,
    /// half of the change also reaches the organizations this one is part of.
    /// </summary>
    public void ChangeAttitude(float amount, int personUID, bool spread)
    {
        Game.personPool.data.attitudes[name] = Mathf.Clamp(Attitude + amount, -1, 1);
        Debug.Log(name + " attitude changed by " + amount + " for person " + personUID);
        Organization parent = transform.parent == null ? null : transform.parent.GetComponent<Organization>();
        if (spread && parent != null)
        {
            parent.ChangeAttitude(amount / 2, personUID, true);
        }
    }
}
