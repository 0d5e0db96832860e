/*
 * Tracks grounding through triggers. A "groundCheck" collider marks the player's charController as
 * on a hard surface, and a collider named "groundCheckboss" does the same for its parent's
 * bossEnemy. On entering, it clears jump and doubleJump and, when dropEffect is set, shows a
 * landing effect for 1.1 s. Stay keeps the player grounded, and exit unsets grounding and switches
 * the animator to jump. Balls touching it stop emitting and are destroyed after 2 s.
 */
using UnityEngine;

public class groundController : MonoBehaviour {

	GameObject player;
	public GameObject dropEffect;

	void Awake(){
		player = GameObject.Find ("character");
	}

	void OnTriggerEnter2D(Collider2D coll){


		if (coll.gameObject.tag == "groundCheck") {
			player.GetComponent<charController> ().onHardSurface = true;
			player.GetComponent<Animator>().SetBool("jump", false);
			player.GetComponent<charController>().doubleJump = false;
			if (dropEffect != null) {
				GameObject drop = Instantiate (dropEffect, coll.transform.position, Quaternion.identity) as GameObject;
				Destroy (drop, 1.1f);
				player.GetComponent<charController>().soundController.PlaySound("landing", transform.position, 1);
			}
		}

		// This runs for any collider entering, not only the player's groundCheck, so it restarts
		// the walk animation whenever the player is moving.
		if (player.GetComponent<charController>().movingLeft || player.GetComponent<charController>().movingRight) {
			player.GetComponent<Animator>().SetBool("walk", true);
		}


		if (coll.gameObject.name == "groundCheckboss") {
			coll.transform.parent.GetComponent<bossEnemy> ().onHardSurface = true;
			coll.transform.parent.GetComponent<Animator>().SetBool("jump", false);
			coll.transform.parent.GetComponent<bossEnemy>().doubleJump = false;
			if (dropEffect != null) {
				GameObject drop = Instantiate (dropEffect, coll.transform.position, Quaternion.identity) as GameObject;
				Destroy (drop, 1.1f);
			}
		}
				
		if (coll.tag == "fireball" || coll.tag == "iceball" || coll.tag == "darkball") {
			// Stopping emission instead of destroying at once lets particles already emitted fade
			// out over the 2 s.
			coll.GetComponent<ParticleSystem>().enableEmission = false;
			Destroy(coll.gameObject, 2);
		}
	}

	void OnTriggerStay2D(Collider2D coll){
		if (coll.gameObject.tag == "groundCheck") {
			player.GetComponent<charController>().onHardSurface = true;
			player.GetComponent<Animator>().SetBool("jump", false);
		}
	}

	void OnTriggerExit2D(Collider2D coll){
		if (coll.gameObject.tag == "groundCheck") {
			player.GetComponent<charController>().onHardSurface = false;
			player.GetComponent<Animator>().SetBool("walk", false);
			player.GetComponent<Animator>().SetBool("jump", true);
		}
	}

	void OnCollisionStay2D(Collision2D coll){
		if (coll.gameObject.tag == "Player") {
			// A player resting with zero vertical velocity but not flagged as grounded gets an
			// upward force of 250 each step.
			if(coll.gameObject.GetComponent<Rigidbody2D>().velocity.y == 0 && !coll.gameObject.GetComponent<charController>().onHardSurface){
				coll.gameObject.GetComponent<Rigidbody2D>().AddForce(new Vector2(0, 250));
			}
		}
	}
}
