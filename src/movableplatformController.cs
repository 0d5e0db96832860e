/*
 * Each frame, parents the player to any platform whose physicsPlatform reports onPlatform, so the
 * player moves with it, and unparents it when none does. If several report it, the last one in the
 * array wins.
 */
using UnityEngine;

public class movableplatformController : MonoBehaviour {

	public GameObject[] platforms;
	GameObject player;
	public bool onmovablePlatform;

	void Awake(){
		player = GameObject.FindGameObjectWithTag ("Player");
	}

	void Update () {

		if (platforms.Length > 0) {
			onmovablePlatform = false;
			foreach(GameObject platform in platforms){
				if(platform.GetComponent<physicsPlatform>().onPlatform == true){
					player.transform.SetParent (platform.transform);
					onmovablePlatform = true;
				} 
				
			}
			if(!onmovablePlatform){
				player.transform.SetParent (null);
			}
		}
	}
}
