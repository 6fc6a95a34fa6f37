using System;
using Newtonsoft.Json;

/// <summary>
/// A reference to a person of the person pool, by the person's UID (-1 for none).
/// </summary>
[Serializable]
public class PersonRef
{
    public int personUID = -1;
    /// <summary>
    /// A name to show instead of the person's.
    /// </summary>
    public string personName;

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
        personName = other.personName;
    }

    /// <summary>
    /// The name to show: the one given, else the person's.
    /// </summary>
    [JsonIgnore]
    public string Name
    {
        get
        {
            if (!string.IsNullOrEmpty(personName))
            {
                return personName;
            }
            Person person = Game.personPool.PersonByRef(this);
            return person == null ? null : person.name;
        }
    }

    [JsonIgnore]
    public string LocalizedName
    {
        get
        {
            Person person = Game.personPool.PersonById(personUID);
            return person == null ? string.Empty : person.LocalizedName;
        }
    }
}
