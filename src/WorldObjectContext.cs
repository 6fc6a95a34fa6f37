using System;
using UnityEngine;

/// <summary>
/// The data of a kind of world object: the object that shows it in the world.
/// </summary>
[Serializable]
public class WorldObjectContext : BaseContext
{
    public GameObject prefab;
}
