using UnityEngine;

public class endLevelLock : MonoBehaviour {

	public GameObject door;
	public GameObject[] enemies;

	// Use this for initialization
	void Start () {
		door.GetComponent<BoxCollider2D> ().enabled = false;
	}
	
	// Update is called once per frame
	void Update () {
		int deadEnemies = 0;
		// Destroyed enemies compare equal to null in Unity.
		foreach(GameObject enemy in enemies){
			if(enemy == null){
				deadEnemies++;
			}
		}
		if(deadEnemies == enemies.Length){
			door.GetComponent<BoxCollider2D> ().enabled = true;
		}
	}
}
