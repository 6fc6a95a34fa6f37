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
        public int heroUID = 1;
        public List<NpcLocation> npcLocations = new List<NpcLocation>();
        public List<TownLocation> townLocations = new List<TownLocation>();
        /// <summary>
        /// The player's team, the persons the player controls, and those on the player's train.
        /// </summary>
        public List<int> team = new List<int>();
        public List<int> controlled = new List<int>();
        public List<int> train = new List<int>();
        /// <summary>
        /// The town or person that a random key of the quests stands for, once picked.
        /// </summary>
        public Dictionary<string, string> randomTowns = new Dictionary<string, string>();
        public Dictionary<string, int> randomPersons = new Dictionary<string, int>();
        /// <summary>
        /// The organizations' attitudes to the player (by the organization's name), once changed.
        /// </summary>
        public Dictionary<string, float> attitudes = new Dictionary<string, float>();
    }

    private Data _data;

    public Data data
    {
        get { return _data; }
    }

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
        data.team.Add(data.heroUID);
        data.controlled.Add(data.heroUID);
        data.train.Add(data.heroUID);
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

    public Person PersonByRef(PersonRef personRef)
    {
        return PersonById(personRef.personUID);
    }

    /// <summary>
    /// The player's own person.
    /// </summary>
    public Person Hero()
    {
        return PersonById(_data.heroUID);
    }

    /// <summary>
    /// Takes the person out of the player's team, train and control, and out of every town and
    /// station; the person stays in the pool.
    /// </summary>
    public void RemovePerson(int uid)
    {
        _data.team.Remove(uid);
        _data.controlled.Remove(uid);
        _data.train.Remove(uid);
        _data.townLocations.ForEach(l => l.places.RemoveAll(p => p.personUID == uid));
        _data.npcLocations.ForEach(l => l.places.RemoveAll(p => p.personUID == uid));
    }

    /// <summary>
    /// Removes the person from the game.
    /// </summary>
    public void DestroyPerson(int uid)
    {
        RemovePerson(uid);
        _data.persons.RemoveAll(p => p.UID == uid);
    }

    /// <summary>
    /// The person is dead: removed from everywhere, and out of the scene.
    /// </summary>
    public void OnPersonKilled(int uid)
    {
        Person person = PersonById(uid);
        if (person == null)
        {
            return;
        }
        person.status = Person.EStatus.Dead;
        person.RemoveCharacter();
        RemovePerson(uid);
    }

    /// <summary>
    /// The persons placed in that town, made when it has none.
    /// </summary>
    public TownLocation GetTownLocation(string townName)
    {
        TownLocation location = _data.townLocations.Find(l => l.townName == townName);
        if (location == null)
        {
            location = new TownLocation { townName = townName };
            _data.townLocations.Add(location);
        }
        return location;
    }

    /// <summary>
    /// The town that a quest's random key ("#town...") stands for, picked once at random; any
    /// other key is given back as it is.
    /// </summary>
    public string RandomTownNameById(string key)
    {
        string town;
        if (_data.randomTowns.TryGetValue(key, out town))
        {
            return town;
        }
        if (!key.StartsWith("#town", StringComparison.OrdinalIgnoreCase))
        {
            return key;
        }
        List<WorldMapTown> towns = Game.wmNodeManager.TownList;
        town = towns[Game.random.Range(0, towns.Count)].Name;
        _data.randomTowns[key] = town;
        return town;
    }

    /// <summary>
    /// The person that a quest's random key ("#person...") stands for, picked once at random
    /// among the living but the hero; -1 for any other key.
    /// </summary>
    public int RandomPersonUIDById(string key)
    {
        int uid;
        if (_data.randomPersons.TryGetValue(key, out uid))
        {
            return uid;
        }
        if (!key.StartsWith("#person", StringComparison.OrdinalIgnoreCase))
        {
            return -1;
        }
        List<Person> living = _data.persons.FindAll(p => p.status == Person.EStatus.Alive && p.UID != _data.heroUID);
        uid = living.Count == 0 ? -1 : living[Game.random.Range(0, living.Count)].UID;
        _data.randomPersons[key] = uid;
        return uid;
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
            // A person of an unknown set (logged) is skipped.
            if (person != null)
            {
                refs.Add(new PersonRef(person.UID));
            }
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
