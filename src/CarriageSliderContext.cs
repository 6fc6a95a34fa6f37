/*
 * Serializable carriage slider settings: a gap of 5 by default, a collider box and the slider
 * points.
 */
using System;
using UnityEngine;

[Serializable]
public class CarriageSliderContext : BaseContext
{
	public float gap = 5f;
	public Vector3 colliderCenter;
	public Vector3 colliderSize;
	public SliderPoint[] sliderPoints;
}
