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

    public int UID;
    public string name;
    public OrganizationRef org;
    public EStatus status;
    public int level;
    public float priceForHire;
    public ERace race;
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

    public Person Clone()
    {
        var clone = (Person)MemberwiseClone();
        clone.inventory = new ItemStorage();
        return clone;
    }

    /// <summary>
    /// Brings the person into the scene as a character, if not there yet.
    /// </summary>
    public void SpawnCharacter(bool spawnView)
    {
        if (character == null)
        {
            character = new Character(this);
        }
    }

    public void RemoveCharacter()
    {
        character = null;
    }
}
