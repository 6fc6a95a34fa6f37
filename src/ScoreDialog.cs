/// <summary>
/// The dialog of the leaderboards.
/// </summary>
public class ScoreDialog : NUDialog<ScoreDialog>
{
}
