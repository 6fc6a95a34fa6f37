/*
 * Component holding one SoundDesc per skill, from fixing and healing to weapon skills; it has no
 * logic.
 */
using UnityEngine;

public class SkillsSounds : MonoBehaviour
{
    #region sounds
    public SoundDesc fix;
    public SoundDesc extinguish;
    public SoundDesc heal;
    public SoundDesc hard;
    public SoundDesc driving;
    public SoundDesc revolver;
    public SoundDesc rifle;
    public SoundDesc turret;
    public SoundDesc tnt;
    public SoundDesc closeCombat;
    #endregion
}
