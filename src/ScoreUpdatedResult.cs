/// <summary>
/// Called when leaderboards have been loaded, with whether it succeeded.
/// </summary>
public delegate void ScoreUpdatedResult(bool success);
