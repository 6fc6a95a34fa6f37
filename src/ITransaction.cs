/// <summary>
/// A deal about something: its subject.
/// </summary>
public interface ITransaction
{
    object Subject { get; }
}
