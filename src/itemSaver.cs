/*
 * Stores which tagged items and enemies were removed, in PlayerPrefs keys "item"+index and
 * "enemy"+index, using the arrays found in Awake. Save writes 1 for each destroyed entry, and load
 * destroys every entry whose key is 1.
 */
using UnityEngine;

public class itemSaver : MonoBehaviour {

	GameObject[] items;
	GameObject[] enemies;

	void Awake(){
		items = GameObject.FindGameObjectsWithTag ("item");
		enemies = GameObject.FindGameObjectsWithTag ("Enemy");

	}

	public void resetItems(){
		if (items != null) {
			// Reset is the only place keys return to 0. Save never writes 0.
			for (int t = 0; t < items.Length; t++) {
				PlayerPrefs.SetInt ("item" + t, 0);
			}
		} else {
			Debug.Log ("dorbeRio: no items loaded!!!");
		}
	}

	public void loadItems(){

		int allitems = items.Length;
		for (int t = 0; t < items.Length; t++) {
			// A key maps to whatever object sits at that array index. For example, 5 items with 2
			// keys set to 1 logs 3 loaded.
			if(PlayerPrefs.GetInt("item" + t) == 1){
				Destroy(items[t].gameObject);
				allitems--;
			}
		}
		Debug.Log ("dorbeRio: loaded items: " + allitems);
	}

	public void saveItems(){
		int allitems = 0;
		for (int t = 0; t < items.Length; t++) {
			// Destroyed objects compare equal to null, which marks them taken.
			if(items[t] == null){
				PlayerPrefs.SetInt("item" + t, 1);
			} else {
				allitems++;
			}
		}
		Debug.Log ("dorbeRio: saved items: " + allitems);
	}


	public void resetEnemies(){
		if (enemies != null) {
			for (int t = 0; t < enemies.Length; t++) {
				PlayerPrefs.SetInt ("enemy" + t, 0);
			}
		} else {
			Debug.Log ("dorbeRio: no enemies loaded!!!");
		}
	}
	
	public void loadEnemies(){
		
		int allitems = enemies.Length;
		for (int t = 0; t < enemies.Length; t++) {
			if(PlayerPrefs.GetInt("enemy" + t) == 1){
				Destroy(enemies[t].gameObject);
				allitems--;
			}
		}
		Debug.Log ("dorbeRio: loaded enemies: " + allitems);

	}
	
	public void saveEnemies(){
		int allitems = 0;
		for (int t = 0; t < enemies.Length; t++) {
			if(enemies[t] == null){
				PlayerPrefs.SetInt("enemy" + t, 1);
			} else {
				allitems++;
			}
		}
		Debug.Log ("dorbeRio: saved enemies: " + allitems);

	}
}
