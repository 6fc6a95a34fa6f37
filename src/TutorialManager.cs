using System;
using System.Collections.Generic;

/// <summary>
/// The tutorials: each runs once a game, and the one running is shown to the player.
/// </summary>
public class TutorialManager
{
    private static TutorialManager _instance;

    [Serializable]
    public class Data
    {
        public List<string> started = new List<string>();
    }

    private Data _data = new Data();

    public static TutorialManager Instance
    {
        get { return _instance ?? (_instance = new TutorialManager()); }
    }

    public TutorialRef Running { get; private set; }

    public static Data GetInitData()
    {
        return new Data();
    }

    public void Load(Data data)
    {
        _data = data;
        Running = null;
    }

    public Data GetSaveData()
    {
        return _data;
    }

    /// <summary>
    /// Runs the tutorial unless it has run already.
    /// </summary>
    public void RunTutorial(TutorialRef tutorial)
    {
        if (_data.started.Contains(tutorial.name))
        {
            return;
        }
        _data.started.Add(tutorial.name);
        Running = tutorial;
        if (UIManager.IsAlive)
        {
            UIManager.instance.InfoPanel.AddText(tutorial.name.Localize(ELCategory.UGUI), true);
        }
    }
}
