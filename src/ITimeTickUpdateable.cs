/// <summary>
/// Something that the time line tells of each tick of running game time.
/// </summary>
public interface ITimeTickUpdateable
{
    void OnTickUpdate(int ticks);
}
