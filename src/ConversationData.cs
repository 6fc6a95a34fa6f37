using System;

/// <summary>
/// The conversation of a world-map NPC or a road.
/// </summary>
[Serializable]
public class ConversationData
{
}
