/*
 * The UI is built once by Create, which loads the prefab by path, instantiates it and keeps it
 * across scene loads. Create relies on Awake of the new copy having already set the static
 * instance, since it then reads instance.nuRoot to hide the dialogs. The prefab's wired fields are
 * exposed through read-only properties. UpdateEventPanel passes event changes to the event panel
 * manager first and then to every subscriber in _eventUpdateables. OnDestroy clears instance, so
 * IsAlive turns false once the live UI is gone.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The game's UI, made once from its prefab and kept across scenes. Its dialogs and panels are
/// children of the prefab, wired through its fields.
/// </summary>
public class UIManager : MonoBehaviour
{
    private const string PrefabPath = "Database/System/DialogSystem/NewGUI/UIManager";

    public static UIManager instance { get; private set; }

    public static readonly MessagePool messagePool = new MessagePool();

    /// <summary>
    /// Callers such as TutorialManager.RunTutorial check this before touching InfoPanel. It is
    /// false before Create and after the live instance is destroyed.
    /// </summary>
    public static bool IsAlive
    {
        get { return instance != null; }
    }

    [SerializeField]
    private Transform nuRoot;
    [SerializeField]
    private ToolTipManager toolTipManager;
    [SerializeField]
    private GameObject gamePanels;
    [SerializeField]
    private NUInfoPanel infoPanel;
    [SerializeField]
    private NUGameOptionsDialog2 gameOptionsDialog2;
    [SerializeField]
    private NewGameDialog3 newGameDialog3;
    [SerializeField]
    private NUSaveLoadDialog2 saveLoadDialog;
    [SerializeField]
    private ScoreDialog scoreDialog;
    [SerializeField]
    private Credits credits;
    [SerializeField]
    private NUGameOverDialog gameOverDialog;
    [SerializeField]
    private NewspaperGameOver newspaperGameOver;
    [SerializeField]
    private NUEconomy economy;
    [SerializeField]
    private PanelTop panelTop;
    [SerializeField]
    private PanelTrainInfo panelTrainInfo;
    [SerializeField]
    private CharacterPanel characterPanel;
    [SerializeField]
    private SharesDialog sharesDialog;
    [SerializeField]
    private NUMailDialog mailDialog;
    [SerializeField]
    private NUEventPanelMgr eventPanelMgr;

    /// <summary>
    /// SubscribeForUpdate keeps this list free of duplicates.
    /// </summary>
    private readonly List<IEventUpdateable> _eventUpdateables = new List<IEventUpdateable>();

    public Transform NURoot
    {
        get { return nuRoot; }
    }

    public ToolTipManager ToolTipManager
    {
        get { return toolTipManager; }
    }

    public NUGameOptionsDialog2 GameOptionsDialog2
    {
        get { return gameOptionsDialog2; }
    }

    public NUInfoPanel InfoPanel
    {
        get { return infoPanel; }
    }

    public NewGameDialog3 NewGameDialog3
    {
        get { return newGameDialog3; }
    }

    public NUSaveLoadDialog2 SaveLoadDialog
    {
        get { return saveLoadDialog; }
    }

    public ScoreDialog ScoreDialog
    {
        get { return scoreDialog; }
    }

    public Credits Credits
    {
        get { return credits; }
    }

    public NUGameOverDialog GameOverDialog
    {
        get { return gameOverDialog; }
    }

    public NewspaperGameOver NewspaperGameOver
    {
        get { return newspaperGameOver; }
    }

    public NUEconomy Economy
    {
        get { return economy; }
    }

    public PanelTop PanelTop
    {
        get { return panelTop; }
    }

    public PanelTrainInfo PanelTrainInfo
    {
        get { return panelTrainInfo; }
    }

    public CharacterPanel CharacterPanel
    {
        get { return characterPanel; }
    }

    public SharesDialog SharesDialog
    {
        get { return sharesDialog; }
    }

    public NUMailDialog MailDialog
    {
        get { return mailDialog; }
    }

    public NUDimmer Dimmer { get; private set; }

    /// <summary>
    /// Makes the UI from its prefab. The dialogs that the prefab holds active have woken with it;
    /// they are hidden until shown, like the others.
    /// </summary>
    public static void Create()
    {
        // Instantiate wakes an active copy at once, and its Awake sets instance. The loop below
        // therefore reads the new copy.
        DontDestroyOnLoad(Instantiate(Preloader.LoadGameObject(PrefabPath)));
        // Without includeInactive, GetComponentsInChildren finds only dialogs on active objects.
        // Those already inactive are hidden and are skipped.
        foreach (NUDialogBase dialog in instance.nuRoot.GetComponentsInChildren<NUDialogBase>())
        {
            dialog.gameObject.SetActive(false);
        }
    }

    private void Awake()
    {
        instance = this;
        // Each UIManager that wakes makes its own dimmer.
        Dimmer = NUDimmer.Create();
    }

    public void SubscribeForUpdate(IEventUpdateable updateable)
    {
        // The check stops a second subscription from making the same object get OnEventUpdate
        // twice per update.
        if (!_eventUpdateables.Contains(updateable))
        {
            _eventUpdateables.Add(updateable);
        }
    }

    public void UnSubscribeForUpdate(IEventUpdateable updateable)
    {
        _eventUpdateables.Remove(updateable);
    }

    /// <summary>
    /// The game's events have changed: the event panels and what follows them are updated.
    /// </summary>
    public void UpdateEventPanel(bool force = false)
    {
        eventPanelMgr.UpdateInfo(force);
        // ToArray takes a snapshot of the list. A subscriber can then subscribe or unsubscribe
        // inside OnEventUpdate, and the loop does not throw for a list changed during enumeration.
        foreach (IEventUpdateable updateable in _eventUpdateables.ToArray())
        {
            updateable.OnEventUpdate();
        }
    }

    /// <summary>
    /// The game's panels are hidden in the main menu.
    /// </summary>
    public void OnEnterMainMenu()
    {
        gamePanels.SetActive(false);
    }

    public void OnLeaveMainMenu()
    {
        gamePanels.SetActive(true);
    }

    /// <summary>
    /// Closes the dialogs left open by the scene before.
    /// </summary>
    public void HideDialogs()
    {
        // Unlike Create, this closes each dialog through its own Show(false) rather than
        // deactivating its object. Only dialogs on active objects are found.
        foreach (NUDialogBase dialog in nuRoot.GetComponentsInChildren<NUDialogBase>())
        {
            dialog.Show(false);
        }
    }

    private void OnDestroy()
    {
        // Destroying some other UIManager leaves the live instance in place.
        if (instance == this)
        {
            instance = null;
        }
    }
}
