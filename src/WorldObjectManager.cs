using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Scene singleton that keeps the world's objects.
/// </summary>
public class WorldObjectManager : MonoBehaviour
{
    public static WorldObjectManager instance;

    private readonly List<WorldObject> _worldObjects = new List<WorldObject>();

    public List<WorldObject> WorldObjects
    {
        // The list itself, not a copy, so callers' changes reach the manager.
        get { return _worldObjects; }
    }

    private void Awake()
    {
        // The last manager to wake becomes the instance, replacing any earlier one.
        instance = this;
    }

    private void OnDestroy()
    {
        instance = null;
    }

    public void Add(WorldObject worldObject)
    {
        _worldObjects.Add(worldObject);
    }
}
