using UnityEngine;
using System.Runtime.Serialization.Formatters.Binary;

public class UniqueID : MonoBehaviour {
	/// <summary>
	/// Public, so Unity serializes it and shows it in the Inspector; defaults to 0.
	/// </summary>
	public int itemUID;
}
