using UnityEngine;

/// <summary>
/// The scene's world map object, which can be hidden.
/// </summary>
public class WorldMapSwitcher : MonoBehaviour
{
    public static WorldMapSwitcher Instance { get; private set; }

    public GameObject worldMapGo;

    private void Awake()
    {
        Instance = this;
    }

    private void OnDestroy()
    {
        if (Instance == this)
        {
            Instance = null;
        }
    }

    public void HideWorldMapGo()
    {
        worldMapGo.SetActive(false);
    }
}
