using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Every person of a game, by UID: the story's persons and those generated from person sets, and
/// where the world-map NPCs' persons are placed.
/// </summary>
public class PersonPool
{
    private const string DbPath = "Database/Persons/PersonDataBase";

    [Serializable]
    public class Data
    {
        public List<Person> persons = new List<Person>();
        public int nextUID;
        public List<NpcLocation> npcLocations = new List<NpcLocation>();
    }

    private Data _data;

    private static PersonDataBase DataBase
    {
        get { return Preloader.LoadGameObject(DbPath).GetComponent<PersonDataBase>(); }
    }

    /// <summary>
    /// A new game's persons: copies of the story's.
    /// </summary>
    public static Data GetInitData()
    {
        var data = new Data();
        foreach (Person person in DataBase.persons)
        {
            data.persons.Add(person.Clone());
        }
        data.nextUID = data.persons.Count == 0 ? 1 : data.persons.Max(p => p.UID) + 1;
        return data;
    }

    public void Load(Data data)
    {
        _data = data;
        foreach (Person person in data.persons)
        {
            person.inventory.Link();
        }
    }

    public Data GetSaveData()
    {
        return _data;
    }

    public bool PersonExists(int uid)
    {
        return PersonById(uid) != null;
    }

    public Person PersonById(int uid)
    {
        return _data.persons.Find(p => p.UID == uid);
    }

    public void DestroyPerson(int uid)
    {
        _data.persons.RemoveAll(p => p.UID == uid);
    }

    /// <summary>
    /// A new person of the set, with a name picked from it, of that level and hire price.
    /// </summary>
    public Person GeneratePersonBySet(string set, int level, float price)
    {
        PersonSet personSet = DataBase.sets.Find(s => s.name == set);
        if (personSet == null)
        {
            Debug.LogError("Unknown person set " + set);
            return null;
        }
        var person = new Person
        {
            UID = _data.nextUID++,
            name = personSet.names[Game.random.Range(0, personSet.names.Count)],
            org = personSet.org,
            level = level,
            priceForHire = price
        };
        _data.persons.Add(person);
        return person;
    }

    /// <summary>
    /// New persons of the quota's sets, picked at random, at the player's level.
    /// </summary>
    public PersonRefFList GetPersonsByQuota(PersonQuota quota)
    {
        var refs = new PersonRefFList();
        for (int i = 0; i < quota.count && quota.sets.Count > 0; i++)
        {
            Person person = GeneratePersonBySet(quota.sets[Game.random.Range(0, quota.sets.Count)], Game.player.Level, 0);
            refs.Add(new PersonRef(person.UID));
        }
        return refs;
    }

    /// <summary>
    /// The station location of the world-map NPC of that guid, made when it has none.
    /// </summary>
    public NpcLocation GetNpcLocation(string guid)
    {
        NpcLocation location = _data.npcLocations.Find(l => l.guid == guid);
        if (location == null)
        {
            location = new NpcLocation { guid = guid };
            _data.npcLocations.Add(location);
        }
        return location;
    }

    public void RemoveNpcLocation(string guid)
    {
        _data.npcLocations.RemoveAll(l => l.guid == guid);
    }
}
