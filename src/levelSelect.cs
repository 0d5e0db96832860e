using UnityEngine;

/// <summary>
/// Empty behaviour with no effect beyond being attached.
/// </summary>
public class levelSelect : MonoBehaviour {
	// Use this for initialization
	void Start () {
	}
}
