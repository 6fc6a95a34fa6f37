using System;

/// <summary>
/// The conversation of a world-map NPC or a road: its dialog.
/// </summary>
[Serializable]
public class ConversationData
{
    public TextAssetRef dialogData = new TextAssetRef();
}
