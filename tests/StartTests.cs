/*
 * Tests cover what runs at launch and on each screen: IAS launch bookkeeping and services, sound
 * and music volume from prefs, and loadingScreen texture limits and progress. They also cover the
 * Russian tutorial text and the fitPopularResolutions and fitScreen layouts. Each test builds the
 * object under test by name and sends it engine messages by hand. Results are read from prefs,
 * transforms, QualitySettings, the camera rect or log.
 */
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;
using Xunit;

/// <summary>Launch, sound, loading screen and screen layout.</summary>
public class StartTests : Scene {
	[Fact]
	public void LaunchBookkeepingResetsOnTheCountdownAndStartsTheServices() {
		// On a first Awake with empty prefs, sound is 0, the stored -79 music is reset to 0,
		// firststart is 1, start is 5 and rateus is 0.
		IAS ias = Make("IAS").AddComponent<IAS>();
		PlayerPrefs.SetFloat("music", -79);
		Send(ias, "Awake");
		Assert.Equal(new object[] { 0f, 0f, 1, 5, 0 }, new object[] { PlayerPrefs.GetFloat("sound"), PlayerPrefs.GetFloat("music"),
			PlayerPrefs.GetInt("firststart"), PlayerPrefs.GetInt("start"), PlayerPrefs.GetInt("rateus") });

		// Once firststart is set, a second Awake keeps music at -79 and counts start down from 5
		// to 4, which the menu treats as the time to ask for a rating. It also clears rateus from
		// 1 to 0.
		PlayerPrefs.SetFloat("music", -79);
		PlayerPrefs.SetInt("rateus", 1);
		Send(ias, "Awake");
		Assert.Equal(new object[] { -79f, 4, 0 }, new object[] { PlayerPrefs.GetFloat("music"), PlayerPrefs.GetInt("start"), PlayerPrefs.GetInt("rateus") });

		// Start initializes ads and starts a deep-link session, both reported to log.
		Send(ias, "Start");
		Assert.Contains("ads: initialized", log);
		Assert.Contains("deep links: session started", log);
	}

	[Fact]
	public void SoundEffectsPlayAtTheVolumeOfTheSoundPref() {
		// The volume is the given scale times a factor from the sound pref: -20 gives 1 × 0.5 =
		// 0.5, and 0 gives 0.5 × 1 = 0.5.
		audioController sounds = Audio();
		PlayerPrefs.SetFloat("sound", -20);
		sounds.PlaySound("jump", new Vector3(1, 2, 0), 1);
		Assert.Contains("clip jump plays at (1.0, 2.0, 0.0) with volume 0.5", log);

		PlayerPrefs.SetFloat("sound", 0);
		sounds.PlaySound("attack", zero, 0.5f);
		sounds.PlaySound("levelEnd", zero, 1);
		// No clip is named "nothing", so only three plays are logged.
		sounds.PlaySound("nothing", zero, 1);
		Assert.Contains("clip attack plays at (0.0, 0.0, 0.0) with volume 0.5", log);
		Assert.Contains("clip levelEnd plays", log);
		Assert.Equal(3, log.Split("clip ").Length - 1);
	}

	static readonly Vector3 zero = new Vector3(0, 0, 0);

	[Fact]
	public void MusicMixerTakesTheMusicPref() {
		// Start copies the music pref into the master mixer's "volume" parameter.
		PlayerPrefs.SetFloat("music", -79);
		musicController music = Make("music").AddComponent<musicController>();
		music.master = new AudioMixer();
		Send(music, "Start");
		music.master.GetFloat("volume", out float volume);
		Assert.Equal(-79f, volume);
	}

	[Theory]
	[InlineData(50, 4, 2)]
	[InlineData(512, 4, 0)]
	[InlineData(512, 2, 1)]
	[InlineData(512, 1, 2)]
	public void TextureLimitFollowsGraphicsMemoryAndCores(int memory, int cores, int limit) {
		// The limit starts at 1, so each case proves Awake wrote its value.
		QualitySettings.masterTextureLimit = 1;
		SystemInfo.graphicsMemorySize = memory;
		SystemInfo.processorCount = cores;
		Send(Make("loadingScreen").AddComponent<loadingScreen>(), "Awake");
		Assert.Equal(limit, QualitySettings.masterTextureLimit);
	}

	[Fact]
	public void LoadingScreenFillsItsBarThenLoadsTheNextScene() {
		// Level 0 is "loading", so the next scene is mainmenu at index 1.
		Application.LoadLevel(0);
		Transform mask = Make("loadingMask").transform, bar = Make("loadingBar").transform;
		loadingScreen loading = Make("loadingScreen").AddComponent<loadingScreen>();
		Send(loading, "Start");
		// Two frames of 0.25 s move the mask to (-295, -414) and the bar to (295, 0). The scene is
		// still level 0 after four frames and changes on the fifth.
		Time.deltaTime = 0.25f;
		Frame(loading);
		Frame(loading);
		Assert.Equal(new Vector3(-295, -414, 0), mask.localPosition);
		Assert.Equal(new Vector3(295, 0, 0), bar.localPosition);

		Frame(loading);
		Frame(loading);
		Assert.Equal(0, Application.loadedLevel);
		Frame(loading);
		Assert.Equal("mainmenu", Application.loadedLevelName);
	}

	[Fact]
	public void OnlyRussianReplacesTheTutorialText() {
		// Any language but "ru" leaves the text as it was.
		Text text = Make("tutorial1").AddComponent<Text>();
		localization local = text.gameObject.AddComponent<localization>();
		text.text = "press";
		PlayerPrefs.SetString("language", "en");
		Send(local, "Start");
		Assert.Equal("press", text.text);

		PlayerPrefs.SetString("language", "ru");
		Send(local, "Start");
		Assert.StartsWith("нажмите", text.text);
	}

	[Fact]
	public void HudMovesOnlyOnNarrowScreens() {
		Transform top = Make("topPanel").transform, controls = Make("Animatedcontrols").transform, pause = Make("pause").transform;
		GameObject info = Make("info");
		// Only the first info entry is needed, so the second slot is null.
		Make("CanvasDialogs").AddComponent<dialogs>().info = new[] { info, null };
		Screen.width = 1920;
		Layout();
		Assert.Equal(new Vector3(0, 0, 0), top.localPosition);

		// At 1920 × 1080 nothing moves. At 1440 × 1080 the top panel, controls, pause button and
		// info scale all change.
		Screen.width = 1440;
		Layout();
		Assert.Equal(new Vector3(0, 176, 0), top.localPosition);
		Assert.Equal(new Vector3(0, -183, 0), controls.localPosition);
		Assert.Equal(new Vector3(640, 460, 0), pause.localPosition);
		Assert.Equal(new Vector3(0.27f, 0.27f, 0), info.transform.localScale);

		// In mainmenu the side panels move instead.
		Application.LoadLevel("mainmenu");
		Transform left = Make("leftPanel").transform, right = Make("rightPanel").transform;
		Layout();
		Assert.Equal(new Vector3(150, 0, 0), left.localPosition);
		Assert.Equal(new Vector3(-120, 0, 0), right.localPosition);
	}

	static void Layout() {
		fitPopularResolutions fit = Make("fit").AddComponent<fitPopularResolutions>();
		Send(fit, "Awake");
		Send(fit, "Start");
	}

	[Theory]
	[InlineData(1440, 0, 0.125f, 1, 0.75f)]
	[InlineData(2160, 0.056f, 0, 0.889f, 1)]
	public void CameraIsLetterboxedTo16By9(int width, float x, float y, float w, float h) {
		Screen.width = width;
		Camera camera = Make("Main Camera").AddComponent<Camera>();
		Send(camera.gameObject.AddComponent<fitScreen>(), "Start");
		Assert.Equal(x, camera.rect.x, 0.001);
		Assert.Equal(y, camera.rect.y, 0.001);
		Assert.Equal(w, camera.rect.width, 0.001);
		Assert.Equal(h, camera.rect.height, 0.001);
	}
}
