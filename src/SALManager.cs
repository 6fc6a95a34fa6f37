/// <summary>
/// Steam achievements and leaderboards. SteamManager makes it once Steam is up and updates it every
/// frame.
/// </summary>
public class SALManager
{
    public void Update(float dt)
    {
    }
}
