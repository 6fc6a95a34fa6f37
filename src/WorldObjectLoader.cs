/*
 * Populates the world at scene start. Awake registers the component as the static instance. Start
 * sets the root objects first, because each later step reads them. It then registers stationary
 * objects and event markers found as direct children of their roots, and finally spawns landscape
 * objects from a data prefab at random horizontal positions. Created objects are handed to
 * WorldObjectManager or EventMarkerManager.
 */
using UnityEngine;

public class WorldObjectLoader : MonoBehaviour
{
	private const string landscapeObjectsRootName = "LandscapeObjectRoot";
	
	public static WorldObjectLoader instance;

	public GameObject landscapeDataObject;
	[NonLocalizable]
	public string landscapeDataObjectUri;

	public GameObject stationaryObjectsRoot;

	public GameObject eventMarkersRoot;

    [HideInInspector]
    public GameObject WorldObjectsRoot { get; set; }

    [HideInInspector]
    public GameObject StationaryObjectsRoot { get; set; }

    [HideInInspector]
    public GameObject LandscapeObjectsRoot { get; set; }

    [HideInInspector]
    public GameObject EventMarkersRoot { get; set; } 

	public void Awake()
	{
		// A second instance logs an error but still replaces the first as instance.
		if (instance != null) {
			Debug.LogError("WorldObjectLoader is initialised twice");
		}
		
		instance = this;
	}
	
	// Use this for initialization
	public void Start ()
	{	
		LoadRootObjects();
		
		LoadStationarObjects();
		
		LoadEventMarkers();

		LoadLandscapeObjects();		
	}
	
    /// <summary>
    /// Clearing instance lets a later Awake register without logging the double-initialisation
    /// error.
    /// </summary>
    protected void OnDestroy()
    {
        instance = null;
    }

    private void LoadRootObjects()
    {
        WorldObjectsRoot = gameObject;

        // A fresh empty object, parented under this object only in LoadLandscapeObjects.
        LandscapeObjectsRoot = new GameObject(landscapeObjectsRootName);

        StationaryObjectsRoot = stationaryObjectsRoot;
        EventMarkersRoot = eventMarkersRoot;
    }

	private void LoadLandscapeObjects()
	{
        GameObject landscapeDataGameObject = Preloader.LoadGameObject(landscapeDataObjectUri);
        if (landscapeDataGameObject == null) {
			Debug.LogError("LandscapeDataObject is null, path: " + landscapeDataObjectUri);
			return;
		}

		if (WorldObjectsRoot == null) {
			Debug.LogError("WorldObjectsRoot is null");			
			return;
		}

		GameObject landscapeRoot = LandscapeObjectsRoot;
		landscapeRoot.transform.parent = WorldObjectsRoot.transform;
		
		// The prefab must carry a LandscapeTypeHolder. Each list entry spawns count copies of its
		// landObject.
		LandscapeTypeContext context = landscapeDataGameObject.GetComponent<LandscapeTypeHolder>().context;

		foreach (WorldObjectList woList in context.worldObjectList) {
			for (int i = 0; i < woList.count; i++) {
				GameObject landObject = woList.landObject;
				WorldObjectHolder holder = landObject.GetComponent<WorldObjectHolder>();
				WorldObject wo = WorldObject.Factory.Instance.CreateLandscapeObject(holder.Context, landscapeRoot);
                if (wo != null) {
					wo.RailroadMinOffset = woList.railroadMinOffset;
					wo.RailroadMaxOffset = woList.railroadMaxOffset;
					// Random.value lies between 0 and 1, so positions span half the world length
					// either side of 0: with a length of 200, from -100 to 100.
					wo.SetPosition(SpecialModifiers.Context.worldLengthHor * (-0.5f + Random.value));
					WorldObjectManager.instance.Add(wo);
				}
			}
		}		
	}
		
	private void LoadStationarObjects()
	{
		GameObject soRoot = StationaryObjectsRoot;
		// check if stationaryObjectsRoot exist
		if (soRoot != null) {
			Transform soTransform = soRoot.GetComponent<Transform>();
			// GetComponentsInChildren includes the root and all deeper descendants; the check
			// below keeps only direct children.
			Transform[] transforms = soRoot.GetComponentsInChildren<Transform>();

			if (transforms != null) {
				
				foreach(Transform child in transforms) {
					// check if we encountered parent or children which is not child of stationaryObjectRoot
					if ((child != soRoot.transform) && (child.parent == soTransform)) {

						WorldObject wo = WorldObject.Factory.Instance.CreateStationaryObject(soRoot, child.gameObject);
						if (wo != null) {
							WorldObjectManager.instance.Add(wo);
						}
					}
				}
			}
		} else {
			Debug.LogError("StationaryObjectsRoot is null");			
		}
	}
	
	private void LoadEventMarkers()
	{
		GameObject emRoot = EventMarkersRoot;
		
		// check if eventMarkersRoot exist
		if (emRoot != null) {
			Transform emTransform = emRoot.GetComponent<Transform>();
			Transform[] transforms = emRoot.GetComponentsInChildren<Transform>();

			if (transforms != null) {
				
				foreach(Transform child in transforms) {
					// check if we encountered parent or children which is not child of eventMarkersRoot
					if ((child != emRoot.transform) && (child.parent == emTransform)) {
						GameObject go = child.gameObject;

						Vector3 pos = go.transform.position;
						// Every direct child is moved to height 5, including those later skipped
						// for lacking an EventMarkerView.
						go.transform.position = new Vector3(pos.x, 5, pos.z);

						EventMarkerView view = go.GetComponent<EventMarkerView>();
						if (view == null) {
							continue;
						}

						EventMarker em = EventMarker.Factory.Instance.CreateEventMarker(view.EventMarkerHolder.Context, go, emRoot);
						if (em != null) {
							EventMarkerManager.instance.Add(em);
						}
					}
				}
			}
		} else {
			Debug.LogError("EventMarkersRoot is null");			
		}
	}
}
