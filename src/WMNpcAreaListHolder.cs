using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The world-map NPC areas, as the world map's asset places them.
/// </summary>
public class WMNpcAreaListHolder : MonoBehaviour
{
    public List<WMNpcAreaContext> areas = new List<WMNpcAreaContext>();
}
