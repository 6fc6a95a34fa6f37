using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The persons of the game's world as a new game finds them, and the person sets.
/// </summary>
public class PersonDataBase : MonoBehaviour
{
    public List<Person> persons = new List<Person>();
    public List<PersonSet> sets = new List<PersonSet>();
}
