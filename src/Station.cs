using UnityEngine;

/// <summary>
/// The station scene's object, with the context of the station.
/// </summary>
public class Station : MonoBehaviour
{
    public static Station Instance { get; private set; }

    public StationContextHolder contextHolder;

    public StationContext Context
    {
        get { return contextHolder.Context; }
    }

    private void Awake()
    {
        Instance = this;
        Game.SceneType = ESceneType.Station;
    }

    private void OnDestroy()
    {
        if (Instance == this)
        {
            Instance = null;
        }
    }
}
