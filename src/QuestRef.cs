using System;

/// <summary>
/// A reference to a quest, by its id.
/// </summary>
[Serializable]
public class QuestRef
{
    public string questId;

    public QuestRef()
    {
    }

    public QuestRef(string questId)
    {
        this.questId = questId;
    }

    public QuestRef(QuestRef other)
    {
        questId = other.questId;
    }
}
