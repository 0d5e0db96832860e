using System.Globalization;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

// The tests share the engine stand-in's static state, so they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The engine's part for the tests: each test starts from an empty scene and empty prefs, builds
/// objects as a scene would and sends them the engine's messages. The engine's reports are kept
/// in log.
/// </summary>
public abstract class Scene : System.IDisposable {
	readonly StringWriter output = new StringWriter();
	readonly TextWriter console = System.Console.Out;
	readonly CultureInfo culture = CultureInfo.CurrentUICulture;

	protected Scene() {
		System.Console.SetOut(output);
		Time.time = 0;
		Clear();
		PlayerPrefs.DeleteAll();
		Time.deltaTime = 0.1f;
		Time.timeScale = 1;
		Screen.width = 1920;
		Screen.height = 1080;
		Input.keysDown.Clear();
		Application.platform = RuntimePlatform.LinuxPlayer;
		Application.levels = new[] { "loading", "mainmenu", "worldselect", "levelselect1", "level1", "level2", "level3", "level7", "levelD1" };
		Application.LoadLevel("level1");
	}

	public void Dispose() {
		System.Console.SetOut(console);
		CultureInfo.CurrentUICulture = culture;
	}

	protected string log { get { return output.ToString(); } }

	/// <summary>Destroys every live object, as leaving a scene does.</summary>
	protected static void Clear() {
		foreach (Transform t in Object.FindObjectsOfType<Transform>()) {
			Object.Destroy(t.gameObject);
		}
	}

	protected static GameObject Make(string name, string tag = "Untagged", GameObject parent = null) {
		GameObject obj = new GameObject(name) { tag = tag };
		if (parent != null) {
			obj.transform.SetParent(parent.transform);
		}
		return obj;
	}

	protected static GameObject Panel(string name) {
		GameObject panel = Make(name);
		panel.AddComponent<Animator>();
		return panel;
	}

	protected static bool Shown(string name, string parameter = "show") {
		return GameObject.Find(name).GetComponent<Animator>().GetBool(parameter);
	}

	protected static void Send(Component target, string message, object value = null) {
		target.gameObject.SendMessage(message, value);
	}

	/// <summary>One frame: time moves on by deltaTime, then each target gets Update.</summary>
	protected static void Frame(params Component[] targets) {
		Time.time += Time.deltaTime;
		foreach (Component target in targets) {
			Send(target, "Update");
		}
	}

	/// <summary>The persistent AudioController; each clip is named after its field.</summary>
	protected static audioController Audio() {
		GameObject audio = Make("AudioController");
		audio.AddComponent<AudioSource>();
		audioController sounds = audio.AddComponent<audioController>();
		foreach (FieldInfo field in typeof(audioController).GetFields()) {
			if (field.FieldType == typeof(AudioClip[])) {
				field.SetValue(sounds, new[] { new AudioClip { name = field.Name } });
			} else if (field.FieldType == typeof(AudioClip)) {
				field.SetValue(sounds, new AudioClip { name = field.Name });
			}
		}
		return sounds;
	}

	protected static charController Character(float health = 100) {
		if (GameObject.Find("AudioController") == null) {
			Audio();
		}
		GameObject character = Make("character", "Player");
		character.AddComponent<Animator>();
		character.AddComponent<Rigidbody2D>();
		character.AddComponent<BoxCollider2D>();
		charController hero = character.AddComponent<charController>();
		hero.health = health;
		Send(hero, "Awake");
		return hero;
	}

	protected static menuController Menu(string scene, bool toggles = false) {
		Application.LoadLevel(scene);
		menuController menu = Make("menu").AddComponent<menuController>();
		if (toggles) {
			menu.sound = new UnityEngine.Audio.AudioMixer { name = "sound" };
			menu.music = new UnityEngine.Audio.AudioMixer { name = "music" };
			menu.soundSprites = new[] { new Sprite(), new Sprite() };
			menu.musicSprites = new[] { new Sprite(), new Sprite() };
			Make("Image", parent: Make("soundToggle")).AddComponent<UnityEngine.UI.Image>();
			Make("Image", parent: Make("musicToggle")).AddComponent<UnityEngine.UI.Image>();
		}
		Send(menu, "Awake");
		Send(menu, "Start");
		return menu;
	}
}
