using System;
using UnityEngine;

/// <summary>
/// An entry of a landscape: its object (with a WorldObjectHolder), how many of it to place, and
/// their distance range from the railroad.
/// </summary>
[Serializable]
public class WorldObjectList
{
    public GameObject landObject;
    public int count;
    public float railroadMinOffset;
    public float railroadMaxOffset;
}
