using Steamworks;

/// <summary>
/// Steam achievements, stats and leaderboards. SteamManager makes it once Steam is up and updates
/// it every frame, which runs the leaderboards' loading, started when it is made.
/// </summary>
public class SALManager
{
    public LeaderboardManager Leaderboards { get; private set; }

    public SALManager()
    {
        Leaderboards = new LeaderboardManager();
        Leaderboards.Load();
    }

    public void Update(float dt)
    {
        Leaderboards.Update(dt);
    }

    public static void UnlockAchievement(EAchievement achievement)
    {
        SteamUserStats.SetAchievement(achievement.ToString());
        SteamUserStats.StoreStats();
    }

    public static void IncrementStat(EStat stat, int increment)
    {
        int value;
        SteamUserStats.GetStat(stat.ToString(), out value);
        SteamUserStats.SetStat(stat.ToString(), value + increment);
        SteamUserStats.StoreStats();
    }
}
