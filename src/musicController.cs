/*
 * Applies the saved music value to the master mixer at start; SetVolume can reapply it.
 */
using UnityEngine;
using UnityEngine.Audio;

public class musicController : MonoBehaviour {
	
	public AudioMixer master;
	public AudioClip ambientMusic;

	// Use this for initialization
	void Start () {
		SetVolume ();
	}

	public void SetVolume(){
		master.SetFloat("volume", PlayerPrefs.GetFloat ("music"));
	}
}
