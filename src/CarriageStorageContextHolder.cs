/*
 * Lets a scene object carry a CarriageStorageContext as a serialized MonoBehaviour field.
 */
using System;
using UnityEngine;

[Serializable]
public class CarriageStorageContextHolder : MonoBehaviour
{
	public CarriageStorageContext context;
}
