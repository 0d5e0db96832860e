// The engine's part for one start of the game: builds the scenes "loading" and "mainmenu" in code,
// sets their inspector fields as the scenes would (blank placeholder clips and sprites stand in for
// the art), and sends Awake, Start and Update as the engine does. What happens is printed.
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;

static class Program {
	static void Main() {
		// Build order matters: LoadLevel(0) below resolves to "loading", and the loop further down
		// stops as soon as loadedLevel is no longer 0, that is, once a behaviour loads "mainmenu"
		// or any other scene.
		Application.levels = new[] { "loading", "mainmenu" };
		Screen.width = 1920;
		Screen.height = 1080;
		SystemInfo.graphicsMemorySize = 1024;

		Application.LoadLevel(0);
		GameObject ias = new GameObject("IAS");
		ias.AddComponent<IAS>();
		GameObject audio = new GameObject("AudioController");
		audioController sounds = audio.AddComponent<audioController>();
		audio.AddComponent<AudioSource>();
		AudioClip clip = new AudioClip { name = "placeholder" };
		// Reflection fills each public AudioClip field with the placeholder and each public
		// AudioClip[] field with a one-element array of it, whatever the field's name. Any clip
		// audioController looks up is then non-null and is printed under the name "placeholder".
		foreach (FieldInfo field in typeof(audioController).GetFields()) {
			if (field.FieldType == typeof(AudioClip[])) {
				field.SetValue(sounds, new[] { clip });
			} else if (field.FieldType == typeof(AudioClip)) {
				field.SetValue(sounds, clip);
			}
		}
		GameObject start = new GameObject("gameStart");
		start.AddComponent<gameStart>();
		GameObject loading = new GameObject("loadingScreen");
		loading.AddComponent<loadingScreen>();
		// Messages reach the objects in this array's order. The two bare objects exist only so
		// that lookups by the names "loadingMask" and "loadingBar" find something.
		GameObject[] loadingScene = { ias, audio, start, loading, new GameObject("loadingMask"), new GameObject("loadingBar") };
		Send("Awake", loadingScene);
		Send("Start", loadingScene);
		// Each pass is one 0.1-second frame. Time.time moves forward before Update, so the first
		// Update sees 0.1. The loop has no frame cap and runs until a behaviour changes the loaded
		// level.
		Time.deltaTime = 0.1f;
		while (Application.loadedLevel == 0) {
			Time.time += Time.deltaTime;
			Send("Update", loadingScene);
		}

		// The loading scene's objects stay live because the stub unloads nothing on a level
		// change. Lookups from the menu scene can therefore still reach "AudioController", "IAS"
		// and the rest.
		GameObject menu = new GameObject("menuController");
		menuController controller = menu.AddComponent<menuController>();
		controller.sound = new AudioMixer { name = "sound" };
		controller.music = new AudioMixer { name = "music" };
		controller.soundSprites = new[] { new Sprite { name = "sound on" }, new Sprite { name = "sound off" } };
		controller.musicSprites = new[] { new Sprite { name = "music on" }, new Sprite { name = "music off" } };
		GameObject langPanel = new GameObject("langPanel");
		langPanel.AddComponent<Animator>();
		GameObject fit = new GameObject("fitPopularResolutions");
		fit.AddComponent<fitPopularResolutions>();
		GameObject camera = new GameObject("Main Camera");
		camera.AddComponent<Camera>();
		camera.AddComponent<fitScreen>();
		// Update is sent only once here, so the printout below shows the state after one menu
		// frame.
		GameObject[] menuScene = { menu, Toggle("soundToggle"), Toggle("musicToggle"), langPanel, fit, new GameObject("leftPanel"), new GameObject("rightPanel"), camera };
		Send("Awake", menuScene);
		Send("Start", menuScene);
		Send("Update", menuScene);

		// Keys that no behaviour set read 0, 0 or "" in the stub's PlayerPrefs.
		Console.WriteLine("prefs: start " + PlayerPrefs.GetInt("start") + ", firststart " + PlayerPrefs.GetInt("firststart")
			+ ", language " + PlayerPrefs.GetString("language") + ", sound " + PlayerPrefs.GetFloat("sound") + ", music " + PlayerPrefs.GetFloat("music"));
		Console.WriteLine("language panel shown: " + langPanel.GetComponent<Animator>().GetBool("show"));
	}

	/// <summary>
	/// Builds a toggle with one child named "Image" that carries an Image component, so code can
	/// reach the image under the toggle.
	/// </summary>
	static GameObject Toggle(string name) {
		GameObject toggle = new GameObject(name);
		GameObject image = new GameObject("Image");
		image.AddComponent<Image>();
		image.transform.SetParent(toggle.transform);
		return toggle;
	}

	/// <summary>
	/// Sends one message to each object in array order. Within an object, SendMessage reaches its
	/// behaviours in the order they were added.
	/// </summary>
	static void Send(string message, GameObject[] scene) {
		foreach (GameObject obj in scene) {
			obj.SendMessage(message);
		}
	}
}
