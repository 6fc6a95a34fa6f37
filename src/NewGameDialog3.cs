/// <summary>
/// The dialog of a new game: OK starts it.
/// </summary>
public class NewGameDialog3 : NUDialog<NewGameDialog3>
{
    public void OnButtonOkClicked()
    {
        Show(false);
        Game.StartNewGame();
    }
}
