/*
 * Hides the lock of each unlocked entry, reading levelselectN in worldselect and levelN elsewhere,
 * where N is the array index plus one.
 */
using UnityEngine;

public class levelLocker : MonoBehaviour {
	public GameObject[] locks;

	// Use this for initialization
	void Start () {
		if(Application.loadedLevelName == "worldselect"){
			for(int i = 0; i < locks.Length; i++){
				int lockNumber = i + 1;
				if(PlayerPrefs.GetInt("levelselect" + lockNumber) == 1 && locks[i] != null){
					locks[i].SetActive(false);
					// Later matches overwrite the position, so the player ends on the
					// highest-indexed unlocked lock.
					GameObject.FindGameObjectWithTag("Player").transform.position = locks[i].transform.position;
				}
			}			
			// world2alert, set by menuController.loadLevel, moves the player to the second lock
			// once and is then cleared; locks needs at least two entries.
			if(PlayerPrefs.GetInt("world2alert") > 0){
				GameObject.FindGameObjectWithTag("Player").transform.position = locks[1].transform.position;
				PlayerPrefs.SetInt("world2alert", 0);
			}
		}else{
			for(int i = 0; i < locks.Length; i++){
				int lockNumber = i + 1;
				if(PlayerPrefs.GetInt("level" + lockNumber) == 1 && locks[i] != null){
					locks[i].SetActive(false);
					GameObject.FindGameObjectWithTag("Player").transform.position = locks[i].transform.position;
				}
			}
		}
	}
}
