using System;

/// <summary>
/// The description of a game scene: its name, its level, and the scene or prefab it is made from.
/// </summary>
[Serializable]
public class GameSceneContext
{
    public string name;
    public EGameLevel level;
    public string sceneName;
    public string prefabPath;

    public string SceneNameOrPrefabPath
    {
        get { return string.IsNullOrEmpty(sceneName) ? prefabPath : sceneName; }
    }
}
