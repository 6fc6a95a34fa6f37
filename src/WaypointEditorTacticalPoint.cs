/*
 * Plain serializable data with no behaviour: an object, a URI string, an id defaulting to -1, an
 * offset, angle and bounds, accessibility and slot arrays, a level-matching mode defaulting to
 * ToNearest, probability override arrays, and zone and mini-game node ids.
 */
using System;
using UnityEngine;

using Windows;

[Serializable]
public class WaypointEditorTacticalPoint
{
	public GameObject obj;
	public string tacticalPointUri;
	public int id = -1;
	public Vector3 offset = Vector3.zero;
	public float angle;
	public Bounds bounds;
	public int[] accessibility;
	public Vector2[] slots;
	public bool isTrainExit;
	public bool isGenerated;
	public int fromLevel;

	public ELevelSelectionKind levelMatching = ELevelSelectionKind.ToNearest;

	public bool overrideRulesProbabilities;
	public bool disableTPKindsEnabled;
	public bool[] disabledTPKinds;
	public int[] newProbabilities;
	public int restOfPorbabilities;

	public int zoneId;

	public int miniGameNodeId;
}
