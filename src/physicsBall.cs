using UnityEngine;

/// <summary>
/// A mage's ice, fire or dark ball. enemyController sets dir (-1 or 1) right after Instantiate.
/// </summary>
public class physicsBall : MonoBehaviour {

	public int dir;
	public float speed;
	public float damage = 10;

	void Update () {
		transform.position += (dir * speed * Time.deltaTime) * new Vector3(1, 0, 0);
	}

	void OnTriggerEnter2D(Collider2D coll){
		if (coll.gameObject.tag == "Player") {
			coll.GetComponent<charController>().takeDamage(damage, true);
			Destroy (gameObject);
		}
	}
}
