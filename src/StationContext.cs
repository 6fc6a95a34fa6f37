/*
 * Serializable layout for a station: points for the train and slider bones, a drop zone, a
 * collider box, and two cell grids (player and station) with row and column counts and a limit on
 * columns for characters.
 */
using System;
using UnityEngine;

[Serializable]
public class StationContext : BaseContext
{
	public Vector3 hangarTrainBonePosition;
	/// <summary>
	/// Hidden in the inspector but still serialized, so the rotation keeps its value without being
	/// editable there.
	/// </summary>
	[HideInInspector]
	public Quaternion hangarTrainBoneRotation;
	public Vector3 crewTrainBonePosition;
	[HideInInspector]
	public Quaternion crewTrainBoneRotation;
	public Vector3 marketTrainBonePosition;
	[HideInInspector]
	public Quaternion marketTrainBoneRotation;
	public Vector3 hangarSliderBonePosition;
	[HideInInspector]
	public Quaternion hangarSliderBoneRotation;
	public Vector3 marketSliderBonePosition;
	[HideInInspector]
	public Quaternion marketSliderBoneRotation;

	public Vector3 trainDropZonePosition;
	public Vector3 colliderSize;
	public Vector3 colliderCenter;
	/// <summary>
	/// Serialized but hidden from the inspector, like the grid position below.
	/// </summary>
	[HideInInspector]
	public Vector3 playerGridPosition;
	public CellContext[] playerGridCells;
	public int playerGridRowCount;
	public int playerGridColCount;
	public int playerMaxColForCharacters;
	
	[HideInInspector]
	public Vector3 stationGridPosition;
	public CellContext[] stationGridCells;
	public int stationGridRowCount;
	public int stationGridColCount;
	public int stationMaxColForCharacters;
}
