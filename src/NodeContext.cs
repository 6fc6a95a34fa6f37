using System;
using UnityEngine;

/// <summary>
/// A node of the world map (a town or a junction), by its id, at its position.
/// </summary>
[Serializable]
public class NodeContext
{
    public int id;
    public Vector3 position;
}
