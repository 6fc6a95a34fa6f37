/// <summary>
/// The kinds of scene the game runs in.
/// </summary>
public enum ESceneType
{
    MainMenu,
    WorldMap,
    Station,
    Action
}
