/// <summary>
/// What the player's money is paid or received for.
/// </summary>
public enum EPayment
{
    Trade,
    Salary,
    QuestOther
}
