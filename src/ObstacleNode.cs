/*
 * Serializable 2D position with a list of obstacles, empty by default.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

[Serializable]
public class ObstacleNode
{
	public Vector2 position;
	public List<Obstacle> obstacles = new List<Obstacle>();
        
	public ObstacleNode()
	{
	}
}
