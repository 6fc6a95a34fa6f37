/// <summary>
/// How far the campaign has come.
/// </summary>
public enum EGameProgress
{
    InProgress,
    CampaignWon
}
