/*
 * Holds two whistle SoundDescs, short and long, set in the inspector for other code to play.
 */
using UnityEngine;

public class EngineSounds : MonoBehaviour
{
    public SoundDesc shortWhistle;
    public SoundDesc longWhistle;
}
