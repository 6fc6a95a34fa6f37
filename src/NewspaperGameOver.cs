/// <summary>
/// The newspaper that tells of the campaign's victory.
/// </summary>
public class NewspaperGameOver : NUDialog<NewspaperGameOver>
{
}
