/*
 * Shows a Russian line on tutorial1's Text when the saved language is ru.
 */
using UnityEngine;
using UnityEngine.UI;

public class localization : MonoBehaviour {
	void Start () {
		if(PlayerPrefs.GetString("language") == "ru" && name == "tutorial1"){
			GetComponent<Text>().text = "нажмите\t\t\tкнопки\nчтобы идти";
		}
	}
}
