/// <summary>
/// The dialog of a new game.
/// </summary>
public class NewGameDialog3 : NUDialog<NewGameDialog3>
{
}
