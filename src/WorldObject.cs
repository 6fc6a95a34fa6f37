using UnityEngine;

/// <summary>
/// An object of the world along the railroad: a landscape object placed at random, or a stationary
/// object placed in the scene.
/// </summary>
public class WorldObject
{
    private readonly WorldObjectContext _context;
    private readonly GameObject _gameObject;

    private WorldObject(WorldObjectContext context, GameObject gameObject)
    {
        _context = context;
        _gameObject = gameObject;
    }

    public WorldObjectContext Context
    {
        get { return _context; }
    }

    public GameObject GameObject
    {
        get { return _gameObject; }
    }

    /// <summary>
    /// The nearest and farthest distance from the railroad at which SetPosition places the object.
    /// </summary>
    public float RailroadMinOffset { get; set; }

    public float RailroadMaxOffset { get; set; }

    /// <summary>
    /// Places the object at x along the railroad, at a random distance from it between the
    /// railroad offsets; its height stays.
    /// </summary>
    public void SetPosition(float x)
    {
        Transform t = _gameObject.transform;
        t.position = new Vector3(x, t.position.y, Random.Range(RailroadMinOffset, RailroadMaxOffset));
    }

    public class Factory
    {
        private static readonly Factory _instance = new Factory();

        public static Factory Instance
        {
            get { return _instance; }
        }

        /// <summary>
        /// A new landscape object of the context's kind, its object made from the context's prefab
        /// under root.
        /// </summary>
        public WorldObject CreateLandscapeObject(WorldObjectContext context, GameObject root)
        {
            GameObject go = Object.Instantiate(context.prefab, root.transform);
            return new WorldObject(context, go);
        }

        /// <summary>
        /// The world object of go, an object placed in the scene under root; its context is the
        /// one of its holder, if it has one.
        /// </summary>
        public WorldObject CreateStationaryObject(GameObject root, GameObject go)
        {
            WorldObjectHolder holder = go.GetComponent<WorldObjectHolder>();
            return new WorldObject(holder != null ? holder.Context : null, go);
        }
    }
}
