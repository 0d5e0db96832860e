using UnityEngine;

/// <summary>
/// onPlatform is true while the Player touches this platform; movableplatformController reads it.
/// </summary>
public class physicsPlatform : MonoBehaviour {

	public bool onPlatform;

	void OnCollisionEnter2D(Collision2D coll){
		if (coll.gameObject.tag == "Player") {
			onPlatform = true;
		}
	}

	void OnCollisionExit2D(Collision2D coll){
		if (coll.gameObject.tag == "Player") {
			onPlatform = false;
		}
	}
}
