/*
 * Stores per-carriage sound settings as inspector fields: curves and speed or offset numbers, plus
 * movement, steam, collision and wheel SoundDescs. Nothing here reads them, so their meaning rests
 * with the code that does.
 */
using UnityEngine;
using Random = UnityEngine.Random;

public class CarriageSounds : MonoBehaviour
{
    #region Editor
    public AnimationCurve periodModifier;
    public AnimationCurve steamVolumeModifier;
    public float mediumSpeedThrseshold;
    public float fastSpeedThreshold;
    public float slowOffsetB;
    public float mediumOffsetB;
    public float fastOffsetB;
    public float fastOffsetC;
    public float fastOffsetD;
    #endregion

    #region Sounds
    /// <summary>
    /// Each speed band has A and B variants, with C and D only for the fast band.
    /// </summary>
    public SoundDesc slowMovementA;
    public SoundDesc slowMovementB;

    public SoundDesc mediumMovementA;
    public SoundDesc mediumMovementB;

    public SoundDesc fastMovementA;
    public SoundDesc fastMovementB;

    public SoundDesc fastMovementC;
    public SoundDesc fastMovementD;

    public SoundDesc collision;

    /// <summary>
    /// The steam sets mirror the movement sets above, letter for letter.
    /// </summary>
    public SoundDesc slowMovementSteamA;
    public SoundDesc slowMovementSteamB;

    public SoundDesc mediumMovementSteamA;
    public SoundDesc mediumMovementSteamB;

    public SoundDesc fastMovementSteamA;
    public SoundDesc fastMovementSteamB;

    public SoundDesc fastMovementSteamC;
    public SoundDesc fastMovementSteamD;

    public SoundDesc wheels;
    #endregion
}
