using System.Collections.Generic;

/// <summary>
/// The tutorials: each runs once, and the one running is shown to the player.
/// </summary>
public class TutorialManager
{
    private static TutorialManager _instance;

    private readonly List<string> _started = new List<string>();

    public static TutorialManager Instance
    {
        get { return _instance ?? (_instance = new TutorialManager()); }
    }

    public TutorialRef Running { get; private set; }

    /// <summary>
    /// Runs the tutorial unless it has run already.
    /// </summary>
    public void RunTutorial(TutorialRef tutorial)
    {
        if (_started.Contains(tutorial.name))
        {
            return;
        }
        _started.Add(tutorial.name);
        Running = tutorial;
        if (UIManager.IsAlive)
        {
            UIManager.instance.InfoPanel.AddText(tutorial.name.Localize(ELCategory.UGUI), true);
        }
    }
}
