using System;
using System.Collections.Generic;

/// <summary>
/// The station of a world-map NPC, by the NPC's guid, with the persons placed there.
/// </summary>
[Serializable]
public class NpcLocation
{
    public string guid;
    public List<PersonRef> places = new List<PersonRef>();

    public void CreatePlace(PersonRef person)
    {
        places.Add(new PersonRef(person));
    }
}
