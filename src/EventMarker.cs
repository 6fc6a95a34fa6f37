using UnityEngine;

/// <summary>
/// A marker of the world where an event takes place, placed in the scene.
/// </summary>
public class EventMarker
{
    private readonly EventMarkerContext _context;
    private readonly GameObject _gameObject;

    private EventMarker(EventMarkerContext context, GameObject gameObject)
    {
        _context = context;
        _gameObject = gameObject;
    }

    public EventMarkerContext Context
    {
        get { return _context; }
    }

    public GameObject GameObject
    {
        get { return _gameObject; }
    }

    public class Factory
    {
        private static readonly Factory _instance = new Factory();

        public static Factory Instance
        {
            get { return _instance; }
        }

        /// <summary>
        /// The event marker of go, an object placed in the scene under root, with its context.
        /// </summary>
        public EventMarker CreateEventMarker(EventMarkerContext context, GameObject go, GameObject root)
        {
            return new EventMarker(context, go);
        }
    }
}
