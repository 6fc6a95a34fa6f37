/// <summary>
/// A line of carriages at a station that carriages are put on.
/// </summary>
public interface ICallbackProvider
{
    /// <summary>
    /// Puts the carriage at that position of the line.
    /// </summary>
    void AddAtPosition(Carriage carriage, int position);
}
