/*
 * Inspector-authored start-screen data that the StartScreenLoader constructor reads from a prefab.
 */
using UnityEngine;

public class StartScreenContext : MonoBehaviour
{
    public string[] adviceList;
    public AsyncLoadImage[] imageArray;

    public ScreenLogo[] screenLogoArray;
    public float showTime;
    public AnimationCurve screenLogoCurve;
    [Multiline]
    public string credits;
}
