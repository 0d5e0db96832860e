using UnityEngine;

public class gameStart : MonoBehaviour {

	Vector3 checkPoint;

	// Use this for initialization

	void Awake(){
		// Keeps this object alive across scene loads.
		DontDestroyOnLoad (gameObject);
	}
	void Start () {

	}

}
