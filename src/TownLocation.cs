using System;
using System.Collections.Generic;

/// <summary>
/// The persons placed in a town, by the town's name.
/// </summary>
[Serializable]
public class TownLocation
{
    public string townName;
    public List<PersonTownPlace> places = new List<PersonTownPlace>();

    /// <summary>
    /// Places a person in the town: with replace, the person's earlier place here goes; with
    /// leaveOtherTowns, the person's places in other towns go.
    /// </summary>
    public void AddPlace(PersonTownPlace place, bool replace, bool leaveOtherTowns)
    {
        if (leaveOtherTowns)
        {
            foreach (TownLocation other in Game.personPool.data.townLocations)
            {
                if (other != this)
                {
                    other.places.RemoveAll(p => p.personUID == place.personUID);
                }
            }
        }
        if (replace)
        {
            places.RemoveAll(p => p.personUID == place.personUID);
        }
        places.Add(new PersonTownPlace { personUID = place.personUID, district = place.district });
    }
}
