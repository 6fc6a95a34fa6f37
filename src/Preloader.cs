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

    /// <summary>
    /// The prefab at uri (for the named thing that needs it, for the log), or null.
    /// </summary>
    public static GameObject LoadPrefab(string uri, string name = null)
    {
        GameObject go = Resources.Load<GameObject>(uri);
        if (go == null)
        {
            Debug.LogError("Can't load prefab: " + uri + (name == null ? string.Empty : " for " + name));
        }
        return go;
    }
}
