/*
 * Unity component holding NPC context arrays in five faction groups.
 */
using System;
using UnityEngine;

[Serializable]
public class WMNpcContextListHolder : MonoBehaviour
{
    public WMNpcContext[] civilian, natives, bandits, union, confederate;
}
