using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The descriptions of the game's scenes, with the default descriptions of the world-map NPCs of
/// each faction.
/// </summary>
public class GameSceneContextListHolder : MonoBehaviour
{
    public List<GameSceneContext> scenes = new List<GameSceneContext>();

    [Multiline]
    public string civilDescr, nativesDescr, banditsDescr, unionsDescr, confDescr;
    public string civilDescrShort, nativesDescrShort, banditsDescrShort, unionsDescrShort, confDescrShort;
}
