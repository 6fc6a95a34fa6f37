/// <summary>
/// Something that follows the game's events: the UI calls it when they change.
/// </summary>
public interface IEventUpdateable
{
    void OnEventUpdate();
}
