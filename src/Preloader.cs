using UnityEngine;

/// <summary>
/// Loads the game's assets from Resources.
/// </summary>
public static class Preloader
{
    /// <summary>
    /// The asset at path, or null (logged unless logError is false) when there is none.
    /// </summary>
    public static GameObject LoadGameObject(string path, bool logError = true)
    {
        GameObject go = Resources.Load<GameObject>(path);
        if (go == null && logError)
        {
            Debug.LogError("Can't load game object: " + path);
        }
        return go;
    }
}
