/// <summary>
/// Something that the time line tells when game minutes pass.
/// </summary>
public interface ITimeMinuteUpdateable
{
    void OnMinuteUpdate(int minutes);
}
