/*
 * Acts as the button and scene controller for menus, selection screens, the store and levels,
 * keeping its state in PlayerPrefs. Awake clears the checkpoint in level selection, saves a
 * default language and finds the persistent audioController. Start unlocks the first world and
 * level, opens the rate-us or language dialog in the main menu, and loads the saved volumes into
 * the mixers and toggle icons. The public methods are UI callbacks: they load scenes, flip
 * Animator bools, pause through Time.timeScale, store volumes with -79 meaning muted, and spend
 * crystals.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Audio;

public class menuController : MonoBehaviour {

        /// <summary>
        /// When sound is null, Start skips all volume setup. When it is set, music and the
        /// soundToggle and musicToggle objects must exist too.
        /// </summary>
        public AudioMixer sound, music;
        /// <summary>
        /// Set in Awake only if an AudioController object exists. PressedAnimation, setVolume and
        /// toggleVolume play its AudioSource, so they need it.
        /// </summary>
        audioController sounds;
        public Sprite[] soundSprites;
        public Sprite[] musicSprites;
        public Sprite pauseNa, pausePressed;
        public Image soundSprite,musicSprite;
        public Image pauseSprite;

        // Use this for initialization
        void Awake () {
		if(Application.loadedLevelName == "levelselect1" || Application.loadedLevelName == "levelselect2"){
			// Entering a level selection scene resets the saved checkpoint to 0.
			PlayerPrefs.SetInt ("checkpoint", 0);
		}

	        // Runs only while no language is saved and stores ru, pr, sp or en from the system
	        // language; setLanguage overwrites it later.
	        if(PlayerPrefs.GetString ("language") == string.Empty){
		        if(Application.systemLanguage == SystemLanguage.Russian){
			        PlayerPrefs.SetString ("language", "ru");
		        }else if(Application.systemLanguage == SystemLanguage.Portuguese){
			        PlayerPrefs.SetString ("language", "pr");
		        }else if(Application.systemLanguage == SystemLanguage.Spanish){
			        PlayerPrefs.SetString ("language", "sp");
		        }else{
			        PlayerPrefs.SetString ("language", "en");
		        }
	        }
		
	        if(GameObject.Find("AudioController") != null){
		        sounds = GameObject.Find ("AudioController").GetComponent<audioController>();
	        }
        }

        void Start(){
		// These keys are written on every Start, so the first world and level stay unlocked even
		// right after ResetProgress; levelLocker reads the same keys.
		PlayerPrefs.SetInt ("worldselect", 1);
		PlayerPrefs.SetInt ("levelselect1", 1);
		PlayerPrefs.SetInt ("level1", 1);
		if(Application.loadedLevelName == "mainmenu"){
			// The branches are exclusive. With start 4 and rateus 0, the rate-us dialog opens
			// unless rateusshown is set, and rateus is marked so this happens once. Start 0
			// becomes 5. Only otherwise does firststart 1 open the language panel and clear the
			// flag. After ResetProgress (start 0, firststart 1), the first main-menu visit
			// therefore only sets start to 5.
			if(PlayerPrefs.GetInt ("start") == 4 && PlayerPrefs.GetInt ("rateus") == 0){
				if(PlayerPrefs.GetInt("rateusshown") != 1){
				GameObject.Find ("rateUs").GetComponent<Animator>().SetBool("show", true);
				}
				PlayerPrefs.SetInt("rateus", 1);
				Debug.Log ("shadowViking: rate us dialog shown.");
			}else if(PlayerPrefs.GetInt ("start") == 0){
				PlayerPrefs.SetInt ("start", 5);
			}else if(PlayerPrefs.GetInt ("firststart") == 1){
				PlayerPrefs.SetInt ("firststart", 0);
				GameObject.Find ("langPanel").GetComponent<Animator>().SetBool("show", true);
			}
		}
        
        // Until the tutorial flag is set, world selection sends the player to level0.
        if(Application.loadedLevelName == "worldselect" && PlayerPrefs.GetInt ("tutorial") == 0){
                Application.LoadLevel("level0");
        }
		
        if(sound != null){
                sound.SetFloat("volume", PlayerPrefs.GetFloat ("sound"));
                music.SetFloat("volume", PlayerPrefs.GetFloat ("music"));

                soundSprite = GameObject.Find ("soundToggle").transform.GetChild (0).GetComponent<Image>();
                musicSprite = GameObject.Find ("musicToggle").transform.GetChild (0).GetComponent<Image>();

                // -79 is the muted value. Sprite index 1 is the muted icon and 0 the active one,
                // matching toggleVolume.
                if(PlayerPrefs.GetFloat ("sound") == -79f)
                soundSprite.sprite = soundSprites[1];
                else
                soundSprite.sprite = soundSprites[0];

                if(PlayerPrefs.GetFloat ("music") == -79f)
                musicSprite.sprite = musicSprites[1];
                else
                musicSprite.sprite = musicSprites[0];
        }

		if(Application.loadedLevelName == "mainmenu"){
			GoogleAnalytics.instance.LogScreen("main menu");
		}else if(Application.loadedLevelName == "store"){
			GoogleAnalytics.instance.LogScreen("store");
		}

		if(GameObject.Find ("crystalsText2") != null){
			GameObject.Find ("crystalsText2").GetComponent<Text>().text = "" + PlayerPrefs.GetInt ("crystals");
		}
		if(GameObject.Find ("pause") != null){
			// Cached for pauseSwapSprite, which needs it set.
			pauseSprite = GameObject.Find ("pause").transform.Find("Image").GetComponent<Image>();
		}
        }

        void Update(){
                if(Application.loadedLevelName == "mainmenu" && Input.GetKeyDown(KeyCode.Escape)){
                        GameObject.Find ("quitDialog").GetComponent<Animator>().SetBool("show", true);
                }

	        if(Application.loadedLevelName != "mainmenu" && Application.loadedLevelName != "levelselect1" && Application.loadedLevelName != "levelselect2" && Application.loadedLevelName != "worldselect" && Application.loadedLevelName != "store" && !Application.isPlaying && !GameObject.Find ("OptionsPanel").GetComponent<Animator>().GetBool("show")){
			GameObject.Find ("OptionsPanel").GetComponent<Animator>().SetBool("show", true);
	        }
        }

	#region BannersMenu
	public void panelHide(GameObject panel){ panel.GetComponent<Animator>().SetBool("hide", true); }
	#endregion

        #region Navigation

        public void loadLevel (string name) {
		// Leaving a scene whose name has more than 15 characters sets checkpoint to -1.
		if(Application.loadedLevelName.Length > 15){
			PlayerPrefs.SetInt ("checkpoint", -1);
		}
		// Going from level7 to world selection without world 2 bought and with under 1000 crystals
		// sets world2alert. It becomes 2 if levelD1 to levelD3 are all done, otherwise 1, and
		// levelLocker then places the player at the second lock.
		if(PlayerPrefs.GetInt ("levelselect2") != 1 && name == "worldselect" && Application.loadedLevelName == "level7" && PlayerPrefs.GetInt ("crystals") < 1000){
			if(PlayerPrefs.GetInt ("levelD1") == 1 && PlayerPrefs.GetInt ("levelD2") == 1 && PlayerPrefs.GetInt ("levelD3") == 1){
				PlayerPrefs.SetInt ("world2alert", 2);
			}else{
				PlayerPrefs.SetInt ("world2alert", 1);
			}
		}
		Application.LoadLevel(name);
		GoogleAnalytics.instance.LogScreen(name);
        }

	public void nextLevel(){ 
		// Loads the scene after the current one in build order.
		Application.LoadLevel(Application.loadedLevel+1);
		GoogleAnalytics.instance.LogScreen(Application.loadedLevelName);
	}
        
        public void PressedAnimation(GameObject button){
                button.GetComponent<Animator>().SetBool("pressed", true);
                sounds.GetComponent<AudioSource>().Play();
        }

        public void ReleasedAnimation(GameObject button){
                button.GetComponent<Animator>().SetBool("pressed", false);
        }

        public void ResetProgress () {
                // Wipes every saved key, then sets firststart so the main menu opens the language
                // panel later. The persistent AudioController and IAS objects are destroyed, and
                // timeScale is restored because a paused game leaves it at 0, before the loading
                // scene starts.
                PlayerPrefs.DeleteAll();
                PlayerPrefs.SetInt ("firststart", 1);
                Destroy(GameObject.Find("AudioController").gameObject);
                Destroy (GameObject.Find ("IAS").gameObject);
                Time.timeScale = 1f;
                Application.LoadLevel ("loading");
        }
        
        public void settingsToggle(GameObject panel){
                // Opening pauses with timeScale 0 and sets music to -79. Closing resumes and sets
                // music to -79 if it is saved as muted, otherwise to 0 rather than to a value
                // saved by setVolume.
                if(panel.GetComponent<Animator>().GetBool ("show")){
                        panel.GetComponent<Animator>().SetBool("show", false);
                        Time.timeScale = 1f;
                        Debug.Log ("shadowViking: game unpaused!");
                        if(PlayerPrefs.GetFloat ("music") == -79f){
                                music.SetFloat("volume", -79f);
                        } else {
                                music.SetFloat ("volume", 0);	
                        }
                }else{
                        panel.GetComponent<Animator>().SetBool("show", true);
                        music.SetFloat ("volume", -79f);
                        Time.timeScale = 0f;
                }
        }
        
        public void dialogToggle(GameObject window){
                if(window.GetComponent<Animator>().GetBool ("show")){
                        window.GetComponent<Animator>().SetBool("show", false);
                }else{
                        window.GetComponent<Animator>().SetBool("show", true);
                }
        }
        
        #endregion
        
        #region Volumes
        
        public void setVolume (AudioMixer mixer) {
                // Reads the Slider on this object and saves its value under the mixer's name, so
                // the mixers must be named sound and music for Start and toggleVolume to read the
                // same keys.
                mixer.SetFloat("volume", GetComponent<Slider>().value);
                PlayerPrefs.SetFloat(mixer.name, GetComponent<Slider>().value);
                if(mixer.name == "sound"){
	                sounds.GetComponent<AudioSource>().Play();
                }
        }

        public void toggleVolume(AudioMixer mixer){
                // Flips the named mixer between -79 and 0, keeping the saved value and the icon in
                // step; only the sound branch plays the click.
                if(mixer.name == "sound"){
                        if(PlayerPrefs.GetFloat("sound") == -79f){
                                sound.SetFloat("volume", 0f);
                                PlayerPrefs.SetFloat("sound", 0);
                                soundSprite.sprite = soundSprites[0];
                        } else {
                                sound.SetFloat("volume", -79f);
                                PlayerPrefs.SetFloat ("sound", -79f);
                                soundSprite.sprite = soundSprites[1];
                        }
                        sounds.GetComponent<AudioSource>().Play ();
                }else{
                        if(PlayerPrefs.GetFloat("music") == -79f){
                                music.SetFloat("volume", 0f);
                                PlayerPrefs.SetFloat("music", 0);
                                musicSprite.sprite = musicSprites[0];
                        } else {
                                music.SetFloat("volume", -79f);
                                PlayerPrefs.SetFloat ("music", -79f);
                                musicSprite.sprite = musicSprites[1];
                        }
                }
        }

        public void setLanguage(string language){
                PlayerPrefs.SetString ("language", language);
                // Reloads the current scene so scripts such as localization read the new language
                // in their Start.
                Application.LoadLevel (Application.loadedLevel);
        }
        #endregion
        
        #region Gameplay
        public void gotoMainMenu () {
		Application.LoadLevel ("mainmenu");
	}

	public void restartLevel(){
		// Takes character index 5 of the scene name: levelD1 gives D and keeps its checkpoint,
		// while level3 gives 3 and resets it to 0. Names need at least six characters. The
		// character's current jerks are saved to addjerks before the reload.
		if(Application.loadedLevelName.Substring (5, 1) != "D"){
			PlayerPrefs.SetInt ("checkpoint", 0);
		}
		PlayerPrefs.SetInt ("addjerks", GameObject.Find ("character").GetComponent<charController>().curJerks);
		Application.LoadLevel(Application.loadedLevel);
	}
	
	public void gotoStore () {
		Application.LoadLevel ("store");
	}

	public void rateUs(){
		PlayerPrefs.SetInt ("rateusshown", 1);
		if(Application.platform == RuntimePlatform.IPhonePlayer)
			Application.OpenURL("https://itunes.apple.com/ua/app/idYOUR_APP_ID?mt=8");
		else
			Application.OpenURL ("https://play.google.com/store/apps/details?id=YOUR_PACKAGE_ID");
	}

	public void BuyWorld(int number){
		if(number == 2){
			// Requires at least 1000 crystals: 1200 leaves 200 and unlocks levelselect2 and
			// level8. A balance from 800 to 999 opens notenoughCrystals200, and anything lower
			// opens notenoughCrystals1000. Numbers other than 2 do nothing.
			if(PlayerPrefs.GetInt ("crystals") > 999){
				PlayerPrefs.SetInt("crystals", PlayerPrefs.GetInt ("crystals") - 1000);
				PlayerPrefs.SetInt("levelselect2", 1);
				PlayerPrefs.SetInt("level8", 1);
				GameObject.Find ("worldBought").GetComponent<Animator>().SetBool("show", true);
			}else if(PlayerPrefs.GetInt ("crystals") > 799){
				GameObject.Find ("notenoughCrystals200").GetComponent<Animator>().SetBool("show", true);
			}else{
				GameObject.Find ("notenoughCrystals1000").GetComponent<Animator>().SetBool("show", true);
			}
		}
	}

	public void buy3jerks(){
		// Costs 50 crystals and adds 3 jerks, then refreshes the counter.
		if(PlayerPrefs.GetInt ("crystals") > 49){
			PlayerPrefs.SetInt("crystals", PlayerPrefs.GetInt ("crystals") - 50);
			GameObject.Find ("character").GetComponent<charController>().curJerks += 3;
			GameObject.Find ("character").GetComponent<charController>().showJerk();
			GameObject.Find ("crystalsText2").GetComponent<Text>().text = "" + PlayerPrefs.GetInt ("crystals");
		}else{
			GameObject.Find ("notenoughCrystals").GetComponent<Animator>().SetBool("show", true);
		}
	}

	public void gotoSettings(GameObject panel){
		if(panel.GetComponent<Animator>().GetBool ("settings")){
			panel.GetComponent<Animator>().SetBool("settings", false);
		}else{
			panel.GetComponent<Animator>().SetBool("settings", true);
		}
	}
	#endregion

	public void toggleVisibility(GameObject panel){
		if(panel.activeSelf){
			panel.SetActive(false);
		}else{
			panel.SetActive(true);
		}
	}

	public void pauseSwapSprite(){
		// Any sprite other than pauseNa, including an unset one, becomes pauseNa.
		if(pauseSprite.sprite == pauseNa) pauseSprite.sprite = pausePressed;
		else pauseSprite.sprite = pauseNa;
	}

	public void quitGame(){
		Application.Quit ();
	}
}
