/// <summary>
/// The languages of the game, in the order their options are stored.
/// </summary>
public enum ELLanguage
{
    English,
    Russian,
    Ukrainian,
    German
}
