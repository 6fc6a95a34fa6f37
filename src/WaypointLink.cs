using System;

using UnityEngine;

[Serializable]
public class WaypointLink
{
	/// <summary>
	/// Not serialized; nodeInd is what persists, and node has to be resolved from it after load.
	/// </summary>
	[NonSerialized]
	public WaypointNode node;
	public int nodeInd;
	public float prob;
	public int minTrainSizeToUse = 1; // In cars. Means cars without locomotive. So that the point is approved if this link will be selected. it must be positive integer.

	public int NodeInd
	{
		get { return nodeInd; }
		set { nodeInd = value; }
	}
}
