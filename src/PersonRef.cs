using System;

/// <summary>
/// A reference to a person of the person pool, by the person's UID (-1 for none).
/// </summary>
[Serializable]
public class PersonRef
{
    public int personUID = -1;

    public PersonRef()
    {
    }

    public PersonRef(int uid)
    {
        personUID = uid;
    }

    public PersonRef(PersonRef other)
    {
        personUID = other.personUID;
    }

    public string LocalizedName
    {
        get
        {
            Person person = Game.personPool.PersonById(personUID);
            return person == null ? string.Empty : person.LocalizedName;
        }
    }
}
