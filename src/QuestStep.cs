using System;

/// <summary>
/// A step of a quest's phase, checked when done.
/// </summary>
[Serializable]
public class QuestStep
{
    public string text;
    public bool pointChecked;
}
