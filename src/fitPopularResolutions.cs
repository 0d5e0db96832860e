/*
 * Moves HUD and menu panels to hand-tuned positions for aspect ratios below 1.7 and leaves the
 * scene layout alone at wider ratios such as 16:9 (1.78). Awake looks the panels up by name,
 * taking the main-menu set in mainmenu and the in-game set elsewhere. Start then places them, so
 * the named objects for the current scene must exist or the lookups fail.
 */
using UnityEngine;

public class fitPopularResolutions : MonoBehaviour {
	Transform topPanel, controlsPanel, pause, leftPanel, rightPanel;

	void Awake(){
		if(Application.loadedLevelName != "mainmenu"){
			topPanel = GameObject.Find ("topPanel").transform;
			controlsPanel = GameObject.Find ("Animatedcontrols").transform;
			pause = GameObject.Find ("pause").transform;
		}else{
			leftPanel = GameObject.Find ("leftPanel").transform;
			rightPanel = GameObject.Find ("rightPanel").transform;
		}
	}

	void Start () {
		if(Application.loadedLevelName != "mainmenu"){
			// Buckets are checked narrowest first: 4:3 (1.33) lands here, 3:2 (1.5) in the < 1.6
			// case, and 16:10 (1.6) or 5:3 (1.67) in the < 1.7 case.
			if(1f * Screen.width / Screen.height < 1.4f){
				topPanel.localPosition = new Vector3(0, 176, 0);
				controlsPanel.localPosition = new Vector3(0, -183, 0);
				// The pause button keeps its scene position in the world and level selection
				// scenes.
				if(Application.loadedLevelName != "worldselect" && Application.loadedLevelName != "levelselect1" && Application.loadedLevelName != "levelselect2"){
					pause.localPosition = new Vector3(640, 460, 0);
				}
				// Only in the narrowest bucket are the panels listed in dialogs.info shrunk to
				// 0.27; null entries are skipped.
				if(GameObject.Find ("CanvasDialogs") != null){
					GameObject[] panels = GameObject.Find ("CanvasDialogs").GetComponent<dialogs>().info;
					foreach(GameObject panel in panels){
						if(panel != null)
						panel.transform.localScale = new Vector2(0.27f, 0.27f);
					}
				}
			}else if(1f * Screen.width / Screen.height < 1.5f){
				topPanel.localPosition = new Vector3(0, 176, 0);
				controlsPanel.localPosition = new Vector3(0, -183, 0);
				if(Application.loadedLevelName != "worldselect" && Application.loadedLevelName != "levelselect1" && Application.loadedLevelName != "levelselect2"){
					pause.localPosition = new Vector3(710, 460, 0);
				}
			}else if(1f * Screen.width / Screen.height < 1.6f){
				topPanel.localPosition = new Vector3(0, 80, 0);
				controlsPanel.localPosition = new Vector3(0, -100, 0);
				if(Application.loadedLevelName != "worldselect" && Application.loadedLevelName != "levelselect1" && Application.loadedLevelName != "levelselect2"){
					pause.localPosition = new Vector3(730, 460, 0);
				}
			}else if(1f * Screen.width / Screen.height < 1.7f){
				topPanel.localPosition = new Vector3(0, 52, 0);
				controlsPanel.localPosition = new Vector3(0, -63, 0);
				if(Application.loadedLevelName != "worldselect" && Application.loadedLevelName != "levelselect1" && Application.loadedLevelName != "levelselect2"){
					pause.localPosition = new Vector3(788, 460, 0);
				}
			}
		}else{
			// In the main menu only the narrowest bucket moves the side panels, and it moves both
			// inward.
			if(1f * Screen.width / Screen.height < 1.4f){
				leftPanel.localPosition = new Vector3(150, 0, 0);
				rightPanel.localPosition = new Vector3(-120, 0, 0);
			}
		}
		Debug.Log ("resolution : " + 1f * Screen.width / Screen.height);
	}
}
