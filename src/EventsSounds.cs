/*
 * Holds one inspector-set SoundDesc per game event, such as fire, ambush or a road sign; it has no
 * logic.
 */
using UnityEngine;

public class EventsSounds : MonoBehaviour
{
    public SoundDesc fire;
    public SoundDesc ambush;
    public SoundDesc breaking;
    public SoundDesc roadSign;
    public SoundDesc roadSignBlinks;
    public SoundDesc fixPoint;
    public SoundDesc startOfEnemyAttack;
}
