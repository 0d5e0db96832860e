/*
 * Picks a texture quality from the device, then animates a loading bar for about one second and
 * loads the next scene in build order.
 */
using UnityEngine;

public class loadingScreen : MonoBehaviour {

	Transform mask, bar;
	float loadingProgress = 1;

	void Awake(){
		// Under 70 MB of graphics memory, or on one core, textures drop two mip levels. More than
		// two cores with enough memory gives full resolution. Otherwise the setting is left as it
		// is.
		if(SystemInfo.graphicsMemorySize < 70){
			QualitySettings.masterTextureLimit = 2;
		}else if(SystemInfo.processorCount > 2){
			QualitySettings.masterTextureLimit = 0;
		}
		if(SystemInfo.processorCount == 1){
			QualitySettings.masterTextureLimit = 2;
		}
	}

	// Use this for initialization
	void Start () {
		mask = GameObject.Find("loadingMask").transform;
		bar = GameObject.Find ("loadingBar").transform;
	}
	
	// Update is called once per frame
	void Update () {
		if(loadingProgress > 0){
			loadingProgress = loadingProgress - Time.deltaTime;
			// Progress falls from 1 to 0, sliding the mask from x -590 and the bar from x 590
			// toward 0.
			mask.localPosition = new Vector3(-loadingProgress * 590, -414, 0);
			bar.localPosition = new Vector3(loadingProgress * 590, 0, 0);
		}else{
			Debug.Log ("shadowViking: loading complete.");
			Application.LoadLevel(Application.loadedLevel+1);
		}
	}
}
