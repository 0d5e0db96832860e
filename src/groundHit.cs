/*
 * When this object hits a hardsurface or wall, it spawns effect at the first contact point for 1.1
 * s and sets the player's gravityScale to 2. Entering a "green" trigger fires that object's
 * "enter" animation.
 */
using UnityEngine;

public class groundHit : MonoBehaviour {

	public GameObject effect;
	GameObject player;

	void Awake(){
		player = GameObject.Find ("character");  
	}

	void OnCollisionEnter2D(Collision2D coll){
		if (coll.gameObject.tag == "hardsurface" || coll.gameObject.tag == "wall") {


			GameObject effectInt = Instantiate(effect, new Vector3(coll.contacts[0].point.x, coll.contacts[0].point.y, 0), Quaternion.identity) as GameObject;
			Destroy(effectInt, 1.1f);


			player.GetComponent<Rigidbody2D>().gravityScale = 2;

		}
	}

	void OnTriggerEnter2D(Collider2D coll){
		if (coll.gameObject.tag == "green") {
			coll.gameObject.GetComponent<Animator>().SetTrigger("enter");
		}
	}
}
