using System;
using Newtonsoft.Json;

/// <summary>
/// A reference to a quest template, by its id; one with no id names none.
/// </summary>
[Serializable]
public class QuestTemplateRef
{
    public string id;

    public QuestTemplateRef()
    {
    }

    public QuestTemplateRef(QuestTemplateRef other)
    {
        id = other.id;
    }

    [JsonIgnore]
    public bool IsValid
    {
        get { return !string.IsNullOrEmpty(id); }
    }
}
