using System;

/// <summary>
/// A named counter that quests count with.
/// </summary>
[Serializable]
public class QuestCounter
{
    public string name;
    public int counter;
}
