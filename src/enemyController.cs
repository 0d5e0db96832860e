/*
 * Runs one enemy each frame. While the player is farther than range it walks in its facing
 * direction. Otherwise it counts down an attack timer and acts on whichever of the mummy, mage or
 * scar flags is set: a sandstorm that damages the player, or a randomly chosen ball. An optional
 * slider shows the health fraction. When health goes negative, the death block runs once: it plays
 * a death sound, may add crystals to PlayerPrefs, and starts a countdown that releases the puppet
 * rig and destroys the object. Trigger callbacks turn the enemy at platform ends and force death
 * in "death" zones.
 */
using UnityEngine;
using UnityEngine.UI;

public class enemyController : MonoBehaviour {

	/// <summary>
	/// Facing and walking direction. It is flipped at platform ends and set toward the player
	/// whenever an attack cycle restarts.
	/// </summary>
	bool movingRight;
	/// <summary>
	/// Seconds left before another platformEnd flip is accepted.
	/// </summary>
	float locker = 0;
	public bool isStatic;
	public bool dead;
	public float range;
	public float delay;
	Animator anim;
	Rigidbody2D rigid;
	public int health;
	public float lockdamageTimer;
	public float speed;
	public float max_speed;
	Transform player;
	/// <summary>
	/// Attack countdown. 0 means the cycle restarts at delay, and a negative value means an attack
	/// fires.
	/// </summary>
	float attack;
	public Slider enemyLife;
	int startHealth;
	public GameObject crystal;

	public bool mummy;
	public ParticleSystem storm;
	public GameObject head;
	
	/// <summary>
	/// Seconds from the death trigger until the rig is released. 0 means no release is pending.
	/// </summary>
	float deadDelay;
	/// <summary>
	/// Seconds until the next mummy growl check.
	/// </summary>
	float wrrDelay;

	public bool mage;
	public GameObject fireball;
	public GameObject iceball;
	public GameObject darkball;
	public GameObject deathSmoke;
	bool deathSmokeinstased;

	public bool scar;

	// Use this for initialization
	void Start () {
		// The Animator is on the first child, not on this object.
		anim = transform.GetChild (0).GetComponent<Animator> ();
		rigid = GetComponent<Rigidbody2D> ();
		player = GameObject.Find ("character").transform;
		// Keeps the initial health so the slider can show a fraction of it.
		startHealth = health;
	}
	
	// Update is called once per frame
	void Update () {
		float distance = Vector2.Distance (transform.position, player.position);

		if (enemyLife != null) {
			enemyLife.transform.position = new Vector2(transform.position.x, transform.position.y + 1.3f);
			// Multiplying by 1f forces float division. For example, 30 of 40 gives 0.75 instead of
			// integer 0.
			enemyLife.value = 1f * health / startHealth;
		}

		if (!isStatic) {

			if (wrrDelay < 0) {
				if(mummy && distance < 10){
					// Volume falls linearly with distance, so a player 4 units away hears it at
					// 0.6.
					player.GetComponent<charController>().soundController.PlaySound("mummy", transform.position, 0.1f * (10 - distance));
				}
				// The integer overload returns 4, 5 or 6 seconds.
				wrrDelay = Random.Range (4, 7);
			} else if(health > 0){
				// The countdown freezes once health reaches 0.
				wrrDelay -= Time.deltaTime;
			}

			// With a mage 0.5 to 2 units from the player, attack is reset to delay every frame, so
			// its ball never fires while the player stays in that band.
			if(mage && distance < 2 && distance > 0.5f){
				anim.SetTrigger("attacktarget");
				attack = delay;

				if (transform.position.x < player.position.x) {
					movingRight = true;
				}

				if (transform.position.x > player.position.x) {
					movingRight = false;
				}
				Debug.Log("dorbeRio: mage stick attack");
			}
			else if (distance > range) {
				//idle
				attack = 0;
				anim.SetBool ("walk", true);
				// A push is added only below max_speed. Each push also has an upward part of 200
				// per 100 sideways.
				if (Mathf.Abs (rigid.velocity.x) < max_speed) {
					if (movingRight)
						rigid.AddForce (new Vector2 (100, 200) * Time.deltaTime * speed);
					else
						rigid.AddForce (new Vector2 (-100, 200) * Time.deltaTime * speed);
				}
			} else {
				//attack
				if (attack != 0) {
					// The timer runs from delay down past zero. It is exactly 0 only after an
					// assignment, which restarts it and turns the enemy toward the player. With
					// delay 1.5, the blocks below fire about 1.5 s after entering range.
					attack -= Time.deltaTime;
				} else {
					attack = delay;
					anim.SetBool ("walk", false);
					if (transform.position.x < player.position.x) {
						movingRight = true;
					}
					
					if (transform.position.x > player.position.x) {
						movingRight = false;
					}
				}

				// first attack
				if (attack < 0) {
					if(mummy){
						Transform cameraT = GameObject.Find("Main Camera").transform;
						float angle = 90;
						
						if(!movingRight){
							angle = 270;
						}
						
						// The storm spawns at the camera's x and y with z 10, rotated 90 or 270
						// degrees by facing, and is removed after 2 s. Setting attack to 0
						// restarts the cycle next frame.
						GameObject storm_ = (Instantiate (storm, new Vector3 (cameraT.position.x, cameraT.position.y, 10), Quaternion.Euler(0, 0, angle)) as ParticleSystem).gameObject;
						Destroy (storm_, 2);
						
						player.GetComponent<charController>().takeDamage(10f, true);
						anim.SetTrigger ("attack");
						attack = 0;
						Debug.Log ("dorbeRio: mummy attack; delay = " + delay);

						player.GetComponent<charController>().soundController.PlaySound("sandstorm", transform.position, 1);
					}
					if(mage ){
						// Attack is not reset here, so the mage trigger repeats every frame until
						// the timer passes -0.125.
						anim.SetTrigger ("attack");
					}
					if (scar) {
						anim.SetTrigger ("attack");
						player.GetComponent<charController>().soundController.PlaySound("scar", transform.position, 1);
						attack = 0;
					}
				}
				
				if (attack < -0.125f) {
					if (mage) {
						int direction = 0;
						if (transform.position.x > player.transform.position.x) {
							direction = -1;
						} else {
							direction = 1;
						}
						
						// A value below 0.33 picks ice, below 0.66 picks fire, and anything else
						// picks dark, roughly a third each.
						float ballType = Random.value;
						
						GameObject ball;
						
						if(ballType < 0.33f){
							
							ball = Instantiate (iceball, transform.position, Quaternion.identity) as GameObject;
							player.GetComponent<charController>().soundController.PlaySound("iceball", transform.position, 1);
						} else if(ballType < 0.66f){
							
							ball = Instantiate (fireball, transform.position, Quaternion.identity) as GameObject;
							player.GetComponent<charController>().soundController.PlaySound("fireball", transform.position, 1);
						} else{
							
							ball = Instantiate (darkball, transform.position, Quaternion.identity) as GameObject;
							player.GetComponent<charController>().soundController.PlaySound("blackball", transform.position, 1);
						}
						
						// The ball travels -1 or 1 on x, toward the player.
						ball.GetComponent<physicsBall>().dir = direction;
						attack = 0;
						Debug.Log("dorbeRio: mage long attack");
					}
				}
			}
		}

		// Facing is stored in localScale z (0 for left, -1 for right) and read back to choose the
		// rotation. A 180 degree turn about Y mirrors the sprite.
		if (!movingRight) {
			transform.localScale = new Vector3 (1, 1, 0);
		} else {
			transform.localScale = new Vector3 (1, 1, -1);
		}

		if (transform.localScale.z == 0) {
			transform.localRotation = Quaternion.Euler(0, 0, 0);
		} else {
			transform.localRotation = Quaternion.Euler(0, 180, 0);
		}

		if (locker > 0) {
			locker -= Time.deltaTime;
		}

		// Only negative health enters here. Clamping it to 0 keeps this block from running again.
		if (health < 0) {
			dead = true;
			GetComponent<PolygonCollider2D>().enabled = false;
			health = 0;
			Destroy (enemyLife.gameObject);
		}

		if(dead){
			// Clearing dead and setting isStatic stops the AI above and keeps this block to a
			// single run. It starts a 1.7 s countdown.
			anim.SetTrigger ("dead");
			dead = false;
			isStatic = true;
			deadDelay = 1.7f;
			
			if(mummy){
				player.GetComponent<charController>().soundController.PlaySound("mummyDeath", transform.position, 1);
			} else if(mage){
				player.GetComponent<charController>().soundController.PlaySound("mageDeath", transform.position, 1);
			} else {
				player.GetComponent<charController>().soundController.PlaySound("scarDeath", transform.position, 1);
			}
			
			// Crystals are awarded only when crystal is assigned: 5 for mage or mummy, otherwise
			// 10 for scar.
			if(crystal != null){
				if(mage || mummy){
					PlayerPrefs.SetInt("levelcrystals", PlayerPrefs.GetInt ("levelcrystals") + 5);
					GameObject.Find("crystallbg").GetComponent<Animator>().SetTrigger("pick");
				} else if(scar) {
					PlayerPrefs.SetInt("levelcrystals", PlayerPrefs.GetInt ("levelcrystals") + 10);
					GameObject.Find("crystallbg").GetComponent<Animator>().SetTrigger("pick");
				}
			}
		}

		if (lockdamageTimer > 0) {
			lockdamageTimer -= Time.deltaTime;
		}

		if (deadDelay > 0) {
			deadDelay -= Time.deltaTime;
		}

		// Smoke appears once, about 0.6 s after death, when the countdown passes 1.1.
		if (deadDelay > 0 && deadDelay < 1.1f && mage && !deathSmokeinstased) {
			GameObject smoke = Instantiate(deathSmoke, transform.position, Quaternion.identity) as GameObject;
			Destroy(smoke, 3);
			deathSmokeinstased = true;
		}

		// When the countdown ends, a bone is removed, puppet control is disabled and the head
		// becomes non-kinematic so physics moves it. Zeroing deadDelay stops a repeat, and the
		// object is destroyed 0.5 s later.
		if (deadDelay < 0) {
			if (mummy) {
				Destroy (head.transform.parent.transform.Find ("bone_12").gameObject);
				head.transform.parent.GetComponent<Puppet2D_GlobalControl> ().enabled = false;
				head.GetComponent<Rigidbody2D> ().isKinematic = false;

				deadDelay = 0;
			}

			if (mage) {

				Destroy (head.transform.parent.transform.Find ("bone_49").gameObject);
				head.transform.parent.GetComponent<Puppet2D_GlobalControl> ().enabled = false;
				head.GetComponent<Rigidbody2D> ().isKinematic = false;
				
				deadDelay = 0;
			}

			if(scar) {
				
				head.transform.parent.GetComponent<Puppet2D_GlobalControl> ().enabled = false;
				deadDelay = 0;
			}

			Destroy (gameObject, 0.5f);
		}
	}
	
	void OnTriggerEnter2D(Collider2D coll){
		if (coll.gameObject.tag == "platformEnd") {
			if (locker <= 0) {
				movingRight = !movingRight;
				locker = 0.5f;
			}
		}

		// Below 0, so that the death block in Update runs, once.
		if (coll.gameObject.tag == "death") {
			health = -1;
		}
	}

	void OnTriggerStay2D(Collider2D coll){
		// While a groundCheck overlaps, its parent is pushed each physics step with a random
		// integer force of 20 to 49 on each axis.
		if (coll.gameObject.tag == "groundCheck") {
			coll.gameObject.transform.parent.GetComponent<Rigidbody2D>().AddForce(new Vector2(Random.Range(20, 50), Random.Range(20, 50)));
		}
	}
}
