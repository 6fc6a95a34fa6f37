using System;

/// <summary>
/// A person of the game's world: a story character or one generated from a person set.
/// </summary>
[Serializable]
public class Person
{
    public enum EStatus
    {
        Alive,
        Dead
    }

    public enum ERace
    {
        White,
        Indian,
        Black
    }

    /// <summary>
    /// The groups a person belongs to, as flags.
    /// </summary>
    [Flags]
    public enum EGroup
    {
        None = 0,
        Passenger = 1,
        Guard = 2
    }

    public int UID;
    public string name;
    public OrganizationRef org;
    public EStatus status;
    public int level;
    public float priceForHire;
    public ERace race;
    public EGroup group;
    public float experience;
    public TextAssetRef dialog = new TextAssetRef();
    public WariantFList dialogWArgs = new WariantFList();
    public ItemStorage inventory = new ItemStorage();

    /// <summary>
    /// The person brought into the scene, while it is.
    /// </summary>
    [NonSerialized]
    public Character character;

    public string LocalizedName
    {
        get { return name.Localize(ELCategory.Name); }
    }

    /// <summary>
    /// The colour of the person's name: grey once dead.
    /// </summary>
    public UnityEngine.Color Color
    {
        get { return status == EStatus.Dead ? UnityEngine.Color.grey : UnityEngine.Color.white; }
    }

    /// <summary>
    /// The person's icon: the organization's.
    /// </summary>
    public UnityEngine.Sprite Icon
    {
        get
        {
            Organization organization = org.Org;
            return organization == null ? null : organization.Icon;
        }
    }

    /// <summary>
    /// The tool tip of the person: the name, the organization and the level.
    /// </summary>
    public string LocalizedToolTipText
    {
        get
        {
            return UIHelper.LocalizedPersonName(name) + "\n" + (org.name ?? string.Empty).Localize(ELCategory.Name)
                + "\n" + "Level".Localize(ELCategory.UGUI) + " " + (level + 1);
        }
    }

    public Person Clone()
    {
        var clone = (Person)MemberwiseClone();
        clone.inventory = new ItemStorage();
        return clone;
    }

    /// <summary>
    /// Brings the person into the scene as a character, if not there yet (with its view when
    /// asked).
    /// </summary>
    public void SpawnCharacter(bool spawnView)
    {
        if (character == null)
        {
            character = new Character(this);
        }
        if (spawnView)
        {
            SpawnView(true);
        }
    }

    public void RemoveCharacter()
    {
        character = null;
    }

    /// <summary>
    /// The person's object in the scene (no renderer: an object named after the person), shown or
    /// not.
    /// </summary>
    public void SpawnView(bool visible)
    {
        if (view == null)
        {
            view = new UnityEngine.GameObject(name);
        }
        view.SetActive(visible);
    }

    [NonSerialized]
    public UnityEngine.GameObject view;

    private static PersonPool.Data Pool
    {
        get { return Game.personPool.data; }
    }

    /// <summary>
    /// The person travels on the player's train (with the character spawned when asked).
    /// </summary>
    public void Entrain(bool spawnCharacter)
    {
        if (!Pool.train.Contains(UID))
        {
            Pool.train.Add(UID);
        }
        if (spawnCharacter)
        {
            SpawnCharacter(false);
        }
    }

    /// <summary>
    /// The person leaves the player's train (and the scene, when asked).
    /// </summary>
    public void Untrain(bool removeCharacter)
    {
        Pool.train.Remove(UID);
        if (removeCharacter)
        {
            RemoveCharacter();
        }
    }

    public bool IsInTrain
    {
        get { return Pool.train.Contains(UID); }
    }

    /// <summary>
    /// The person joins the player's team.
    /// </summary>
    public void Hire()
    {
        if (!Pool.team.Contains(UID))
        {
            Pool.team.Add(UID);
        }
    }

    public void Fire()
    {
        Pool.team.Remove(UID);
    }

    public bool IsPlayerControlled
    {
        get { return Pool.controlled.Contains(UID); }
        set
        {
            Pool.controlled.Remove(UID);
            if (value)
            {
                Pool.controlled.Add(UID);
            }
        }
    }

    /// <summary>
    /// Whether the person is placed in that town.
    /// </summary>
    public bool IsInTown(string townName)
    {
        TownLocation location = Pool.townLocations.Find(l => l.townName == townName);
        return location != null && location.places.Exists(p => p.personUID == UID);
    }
}
