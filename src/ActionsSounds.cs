/*
 * Holds one inspector-set SoundDesc per player action, plus a selection sound; it has no logic,
 * and other code reads its fields.
 */
using UnityEngine;

public class ActionsSounds : MonoBehaviour
{
    #region Selected
    public SoundDesc selected;
    #endregion
    public SoundDesc hammerHit1;
    public SoundDesc hammerHit2;
    public SoundDesc hammerHit3;
    public SoundDesc extinguish;
    public SoundDesc heal;
    public SoundDesc detach;
    public SoundDesc removeObstacle;
    public SoundDesc death;
    public SoundDesc loadToFirebox;
    public SoundDesc collectCoal;
}
