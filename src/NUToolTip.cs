using UnityEngine;

/// <summary>
/// The tool tip of a UI object: its text, and whether that text is localized already.
/// </summary>
public class NUToolTip : MonoBehaviour
{
    public string text;
    public bool isLocalized;
}
