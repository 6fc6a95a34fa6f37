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

    public int UID;
    public string name;
    public OrganizationRef org;
    public EStatus status;
    public int level;
    public float priceForHire;

    public string LocalizedName
    {
        get { return name.Localize(ELCategory.Name); }
    }

    public Person Clone()
    {
        return (Person)MemberwiseClone();
    }
}
