/*
 * Moves the object right by speed/20 units every frame and, only while timeScale is exactly 1,
 * spins it by torque degrees per frame about Z, or about Y when horizontal.
 */
using UnityEngine;

public class floatingCastle : MonoBehaviour {

	public float torque;
	
	Vector2 pos;
	
	public bool horizontal;

	public float speed = 1;

	void Awake(){
		pos = transform.position;
	}
	
	// Update is called once per frame
	void Update () {
		pos = new Vector2 (pos.x + speed / 20, pos.y);
		transform.position = pos;

		if (Time.timeScale == 1) {
			if (!horizontal) {
				transform.Rotate (new Vector3 (0, 0, torque));
			
			} else {
				transform.Rotate (new Vector3 (0, torque, 0));
			}
		}
	}
}
