/// <summary>
/// The descriptions of the game's scenes, read from their asset.
/// </summary>
public class SceneDescription
{
    private const string DbPath = "Database/System/GameScenes";

    private readonly GameSceneContextListHolder _holder;

    public SceneDescription()
    {
        _holder = Preloader.LoadGameObject(DbPath).GetComponent<GameSceneContextListHolder>();
        WMNpc.FillDefaultDescriptionList(_holder);
    }

    /// <summary>
    /// The description of the scene of that name (or scene or prefab path), or null.
    /// </summary>
    public GameSceneContext GetSceneContext(string name)
    {
        return _holder.scenes.Find(s => s.name == name || s.SceneNameOrPrefabPath == name);
    }
}
