/*
 * Drives two event panels, one for tasks (quests, bank operations, fees) and one for events and
 * announcements, each opened by its own toggle button. The class listens to the game timeline's
 * one-tick updates: it refreshes panel timers on a throttle, and rebuilds panel contents once
 * UpdateInfo or OnEventUpdate flags a rebuild. Toggle state is stored in Options. Each button's
 * highlight is lit while its panel is closed and still has blinking entries.
 */
using JetBrains.Annotations;
using UnityEngine;
using UnityEngine.UI;
using Text = UnityEngine.UI.Text;


public class NUEventPanelMgr : NUBaseObject, IEventUpdateable, ITimeTickUpdateable
{
	public Toggle QuestsToggleButton;
	public Toggle EventsToggleButton;

	public NUHighlight questsButtonHilight;
	public NUHighlight eventsButtonHilight;

	private NUEventPanel _tasks;
	private NUEventPanel _events;

    private float _curTime;
    private bool _needRebuild = true;
    private float _nextUpdateTime = 0.1f;

    private void _initPanels()
    {
		// Takes the first two NUEventPanel components under this object, inactive ones included,
		// so their order in the hierarchy decides which becomes tasks and which becomes events.
		NUEventPanel[] panels = transform.GetComponentsInChildren<NUEventPanel>(true);
		_tasks = panels[0];
		_events = panels[1];

		_tasks.allowedEvents = NUEventPanel.EEventType.Quests | NUEventPanel.EEventType.BankOps | NUEventPanel.EEventType.Fees;
		_tasks.noContentMessage.text = "No Tasks".Localize(ELCategory.UGUI);

		_events.allowedEvents = NUEventPanel.EEventType.Events | NUEventPanel.EEventType.Announcements;
		_events.noContentMessage.text = "No Events".Localize(ELCategory.UGUI);
    }

	/// <summary>
	/// Lazy accessors: whichever one is touched first sets up both panels, so they work before
	/// Start has run.
	/// </summary>
	private NUEventPanel Tasks { get { if(_tasks == null) { _initPanels(); }  return _tasks;} }
	private NUEventPanel Events { get { if(_events == null) { _initPanels(); }  return _events;} }

	public void Awake()
	{
	    if (Game.timeLine != null)
	    {
	        Game.timeLine.RegisterOneTickListener(this);
	    }
	}

	public void Start()
	{
		GameObject questsContent = transform.FindChild("QuestsButton/Panel").gameObject;
		GameObject eventsContent = transform.FindChild("EventsButton/Panel").gameObject;

		questsContent.SetActive(false);
		eventsContent.SetActive(false);

		QuestsToggleButton.isOn = Options.QuestPanelShown;
		// At most one panel opens at start, and quests take priority; with both options true, only
		// quests is shown.
		EventsToggleButton.isOn = !QuestsToggleButton.isOn && Options.EventPanelShown;

		questsContent.SetActive(QuestsToggleButton.isOn);
		eventsContent.SetActive(EventsToggleButton.isOn);
	}

	public void ShowPanels()
	{
		QuestsToggleButton.isOn = Options.QuestPanelShown;
		EventsToggleButton.isOn = !QuestsToggleButton.isOn && Options.EventPanelShown;
	}

	public void UpdateInfo(bool forceRebuild = false)
    {
        _needRebuild = true;
	    // A forced rebuild clears both panels and rebuilds them at once. Otherwise the rebuild
	    // waits for the next tick, except while the timeline is paused or advancing, when it runs
	    // immediately.
	    if (forceRebuild)
	    {
		    Tasks.ClearPanel();
		    Events.ClearPanel();
			OnTickUpdate(0);
		}
        else if (Game.timeLine.Paused || Game.timeLine.IsAdvancing)
	    {
	        OnTickUpdate(0);
	    }
	}

    public void OnTickUpdate( int ticks )
    {
        _curTime += Time.deltaTime;
        // Timers refresh every 0.1 s of real time, or every 1 s while the timeline is advancing. A
        // pending rebuild skips the wait and takes the place of the timer refresh.
        float threshold = Game.timeLine.IsAdvancing ? _nextUpdateTime * 10f : _nextUpdateTime;
        if (_curTime > threshold || _needRebuild)
        {
            _curTime = 0f;
            if (_needRebuild)
            {
	            Tasks.RebuildPanel();
		        Events.RebuildPanel();
		        _needRebuild = false;
	        }
            else
            {
	            Tasks.UpdateTime();
		        Events.UpdateTime();
	        }
        }

        _updateBlinking();
    }

    public void OnQuestsButtonToggleв(bool on)
	{
		Options.QuestPanelShown = on;
	    _updateBlinking();
	}

	public void OnEventsButtonToggleв(bool on)
	{
		Options.EventPanelShown = on;
	    _updateBlinking();
	}

    private void _updateBlinking()
    {
	    // A button is highlighted only when its panel is closed and still holds blinking entries.
	    questsButtonHilight.enabled = !QuestsToggleButton.isOn && Tasks.BlinkingCount > 0;
	    eventsButtonHilight.enabled = !EventsToggleButton.isOn && Events.BlinkingCount > 0;
    }


    public void OnEventUpdate()
    {
        UpdateInfo();
    }

    [UsedImplicitly]
	private void OnDestroy()
	{
        if (Game.timeLine != null)
        {
            Game.timeLine.UnregisterOneTickListener(this);
        }
	}

	public override void Show(bool showState = true)
	{
		// Changes the GameObject's active state only when the requested state differs from the
		// current one.
		if (gameObject.activeSelf != showState)
		{
			gameObject.SetActive(showState);
		}
	}
}
