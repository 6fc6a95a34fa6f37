using System.Collections.Generic;

/// <summary>
/// The messages waiting for the player.
/// </summary>
public class MessagePool
{
    public readonly List<Message> messages = new List<Message>();

    public void AddMessages(List<Message> list)
    {
        messages.AddRange(list);
    }
}
