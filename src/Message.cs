/// <summary>
/// A message for the player.
/// </summary>
public class Message
{
    public readonly string text;

    public Message(string text)
    {
        this.text = text;
    }
}
