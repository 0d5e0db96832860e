/*
 * A floating pickup. On player contact it destroys itself and applies its flags: jerk adds 1 jerk,
 * hp adds 25 health, chest adds 10 levelcrystals and crystal adds 1, each with a sound. Crystals
 * get a shine child that emits only within 6 units of the player.
 */
using UnityEngine;

public class pickItem : MonoBehaviour {

	public bool jerk;
	public bool hp;
	public bool chest;
	public bool crystal;
	float frequency;
	float amplitude = 0.2f;
	public GameObject effect;
	public GameObject shinyeffect;

	Transform player;

	void Awake(){
		frequency = Random.Range (0.3f, 0.6f);
		player = GameObject.Find ("character").transform;
		if (crystal) {
			GameObject shine = Instantiate (shinyeffect, transform.position, Quaternion.identity) as GameObject;
			shine.transform.SetParent (transform);
		}
	}

	void OnTriggerEnter2D(Collider2D coll){
		if (coll.gameObject.tag == "Player") {

			// Unity defers Destroy to the end of the frame, so the effects below still run.
			Destroy (gameObject);
			if (jerk) {
				coll.GetComponent<charController>().AddJerks(1);
				coll.GetComponent<charController>().soundController.PlaySound("pickJerk", transform.position, 1);
			}
			
			if (hp) {
				coll.GetComponent<charController>().AddHealth(25);
				coll.GetComponent<charController>().soundController.PlaySound("pickHealth", transform.position, 1);
			}
			if(chest){
				coll.GetComponent<charController>().soundController.PlaySound("pickChest", transform.position, 1);
				PlayerPrefs.SetInt ("levelcrystals", PlayerPrefs.GetInt ("levelcrystals") + 10);
				GameObject.Find("crystallbg").GetComponent<Animator>().SetTrigger("pick");
			}
			if(crystal){
				coll.GetComponent<charController>().soundController.PlaySound("pickCrystal", transform.position, 1);
				PlayerPrefs.SetInt("levelcrystals", PlayerPrefs.GetInt ("levelcrystals") + 1);
				GameObject.Find("crystallbg").GetComponent<Animator>().SetTrigger("pick");
			}
			
			if (effect != null) {
				GameObject effectInt = Instantiate (effect, transform.position, Quaternion.identity) as GameObject;
				Destroy (effectInt, 2);
			}
		}
	}

	void Update(){
		
		// Adding the change in sine between this frame and the last keeps the total offset at
		// amplitude·sin(2πft) along transform.up without drift. With f 0.5 it bobs ±0.2 units over
		// 2 s.
		transform.position += (amplitude * (Mathf.Sin (2 * Mathf.PI * frequency * Time.time) - Mathf.Sin (2 * Mathf.PI * frequency * (Time.time - Time.deltaTime)))) * transform.up;
	
		if(crystal){
			if(Vector2.Distance(transform.position, player.position) < 6){
				// This reads child 0, which is the shine added in Awake when the object has no
				// earlier children.
				transform.GetChild(0).GetComponent<ParticleSystem>().enableEmission = true;
			} else {
				transform.GetChild(0).GetComponent<ParticleSystem>().enableEmission = false;
			}
		}
	}
}
