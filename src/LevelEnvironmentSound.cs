using UnityEngine;

/// <summary>
/// Holds the level's ambient sound descriptor. Start does nothing.
/// </summary>
public class LevelEnvironmentSound : MonoBehaviour
{
    public SoundDesc sound;

    // Use this for initialization
    protected void Start()
    {
    }
}
