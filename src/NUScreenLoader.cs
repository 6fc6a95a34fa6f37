using UnityEngine.SceneManagement;

/// <summary>
/// Loads the game's scenes.
/// </summary>
public static class NUScreenLoader
{
    public static void LoadScene(string sceneName)
    {
        SceneManager.LoadScene(sceneName);
    }
}
