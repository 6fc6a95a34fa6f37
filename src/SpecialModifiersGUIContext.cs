using System;
using UnityEngine;

/// <summary>
/// The GUI settings: the prefabs of the UI sounds and of the dimmer, the escape key and the goods
/// trend icons.
/// </summary>
[Serializable]
public class SpecialModifiersGUIContext : BaseSpecialModifiersContext
{
    public GameObject PrefUISounds;
    public GameObject PrefNUDimmer;
    public KeyCode escapeButton = KeyCode.Escape;
    public Sprite iconGoodsTrandUp;
    public Sprite iconGoodsTrandDown;
}
