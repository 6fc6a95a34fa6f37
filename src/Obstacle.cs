/*
 * Serializable obstacle entry: a scene object with a probability and an angle.
 */
using System;

using UnityEngine;

[Serializable]
public class Obstacle
{
	public GameObject obj;
	public float prob;
	public float angle;
        
	public Obstacle()
	{
	}
}
