using UnityEngine;

/// <summary>
/// The game's UI, made once from its prefab and kept across scenes. Its dialogs and panels are
/// children of the prefab, wired through its fields.
/// </summary>
public class UIManager : MonoBehaviour
{
    private const string PrefabPath = "Database/System/DialogSystem/NewGUI/UIManager";

    public static UIManager instance { get; private set; }

    public static bool IsAlive
    {
        get { return instance != null; }
    }

    [SerializeField]
    private Transform nuRoot;
    [SerializeField]
    private ToolTipManager toolTipManager;

    public Transform NURoot
    {
        get { return nuRoot; }
    }

    public ToolTipManager ToolTipManager
    {
        get { return toolTipManager; }
    }

    public NUDimmer Dimmer { get; private set; }

    public static void Create()
    {
        DontDestroyOnLoad(Instantiate(Preloader.LoadGameObject(PrefabPath)));
    }

    private void Awake()
    {
        instance = this;
        Dimmer = NUDimmer.Create();
    }

    private void OnDestroy()
    {
        if (instance == this)
        {
            instance = null;
        }
    }
}
