using System;
using System.Collections.Generic;

/// <summary>
/// How many persons of which person sets a station of a world-map NPC holds.
/// </summary>
[Serializable]
public class PersonQuota
{
    public List<string> sets = new List<string>();
    public int count;

    public PersonQuota()
    {
    }

    public PersonQuota(PersonQuota other)
    {
        sets = new List<string>(other.sets);
        count = other.count;
    }
}
