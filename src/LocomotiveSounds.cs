/*
 * Extends the carriage sound settings with one extra SoundDesc for starting movement.
 */
using UnityEngine;

public class LocomotiveSounds : CarriageSounds
{
    public SoundDesc startMovement;
}
