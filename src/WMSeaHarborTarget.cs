/*
 * Unity component with empty Start and Update callbacks and no state.
 */
using UnityEngine;

public class WMSeaHarborTarget : MonoBehaviour {

	void Start () {
	
	}
	
	void Update () {
	
	}
}
