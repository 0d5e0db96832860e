using UnityEngine;
using UnityEngine.UI;
using AppodealAds.Unity.Api;
public class IAS : MonoBehaviour {

	public string appoDealId;

	private float startTimer;
static Branch.BranchCallbackWithParams mc;
	void Awake(){
		DontDestroyOnLoad (gameObject);
		// A missing key reads as 0, so this runs on first launch and whenever the countdown
		// reaches 0.
		if(PlayerPrefs.GetInt("start")==0){
			PlayerPrefs.SetFloat("sound",0);
			PlayerPrefs.SetFloat("music",0);
			Debug.Log ("shadowViking: first start");
			PlayerPrefs.SetInt("firststart",1);
			PlayerPrefs.SetInt("start",6);
		}
		// Runs every launch: 6 drops to 5. The main menu's Start puts a 0 back to 5, so the reset
		// does not repeat while each launch reaches the main menu.
		PlayerPrefs.SetInt("start",PlayerPrefs.GetInt("start")-1);
		PlayerPrefs.SetInt("rateus",0);
	}

	void Start () {
		appoDealId="YOUR_APPODEAL_APP_KEY";
		Appodeal.disableLocationPermissionCheck();
		Appodeal.initialize(appoDealId, 1);
		Branch.initSession((parameters, error) => {
			if (error != null) {
				System.Console.WriteLine("Oh no, something went wrong: " + error);
				return;
			}

			if (parameters.Count > 0) {
				System.Console.WriteLine("Branch initialization completed with the following params: " + parameters.Keys);
			}
		});
	}
}
