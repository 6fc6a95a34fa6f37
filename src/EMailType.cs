/// <summary>
/// What a mail is: for the player's information, or bringing a quest.
/// </summary>
public enum EMailType
{
    FYI,
    MandatoryQuest,
    OptionalQuest
}
