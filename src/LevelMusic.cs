using UnityEngine;

/// <summary>
/// Holds the level's music descriptor. Start does nothing.
/// </summary>
public class LevelMusic : MonoBehaviour
{
    public SoundDesc music;

    // Use this for initialization
    protected void Start()
    {
    }
}
