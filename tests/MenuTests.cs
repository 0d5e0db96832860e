/*
 * Tests drive menuController through scenes built by Scene.Menu, which loads the named level, adds
 * the controller and sends it Awake then Start. Each assertion then reads what start-up or a later
 * public call wrote into PlayerPrefs, animator bools, audio mixers or the loaded level. Steps
 * within a test build on the prefs and objects that earlier steps left, so their order matters.
 * Panels are objects with an Animator, and Shown reads their bool parameters. Engine reports such
 * as analytics screens and opened URLs are checked as text in log.
 */
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>menuController: the main menu, navigation, settings, store, reset, restart and buttons.</summary>
public class MenuTests : Scene {
	[Fact]
	public void MainMenuStartPicksLanguageAndShowsItsPrompts() {
		// With no saved language, Start takes it from the UI culture, so "ru-RU" becomes "ru". On
		// the next start a stored "sp" is kept, so a saved choice wins over the culture.
		CultureInfo.CurrentUICulture = new CultureInfo("ru-RU");
		Menu("mainmenu");
		Assert.Equal("ru", PlayerPrefs.GetString("language"));
		PlayerPrefs.SetString("language", "sp");
		Menu("mainmenu");
		Assert.Equal("sp", PlayerPrefs.GetString("language"));

		// The panel must exist before Menu runs, since Start looks it up by name. A firststart of
		// 1 makes Start show it and clear the flag to 0.
		Panel("langPanel");
		PlayerPrefs.SetInt("firststart", 1);
		Menu("mainmenu");
		Assert.True(Shown("langPanel"));
		Assert.Equal(0, PlayerPrefs.GetInt("firststart"));

		// A start count of 4 makes Start show the rate prompt.
		Panel("rateUs");
		PlayerPrefs.SetInt("start", 4);
		Menu("mainmenu");
		Assert.True(Shown("rateUs"));
		// After the flag is cleared by hand, a second start with the same prefs must leave rateUs
		// hidden.
		GameObject.Find("rateUs").GetComponent<Animator>().SetBool("show", false);
		Menu("mainmenu");
		Assert.False(Shown("rateUs"));

		// Starting the menu in worldselect does not stay there; it moves on to level0.
		Menu("worldselect");
		Assert.Equal("level0", Application.loadedLevelName);
	}

	[Fact]
	public void NavigationLoadsScenesAndRaisesTheWorld2Alert() {
		// Leaving level7 for worldselect sets world2alert to 1 and reports the screen to
		// analytics.
		menuController menu = Menu("level7");
		menu.loadLevel("worldselect");
		Assert.Equal(1, PlayerPrefs.GetInt("world2alert"));
		Assert.Contains("analytics screen: worldselect", log);

		// Once levelD1, levelD2 and levelD3 are all set to 1, the same move raises world2alert to
		// 2.
		Application.LoadLevel("level7");
		PlayerPrefs.SetInt("levelD1", 1);
		PlayerPrefs.SetInt("levelD2", 1);
		PlayerPrefs.SetInt("levelD3", 1);
		menu.loadLevel("worldselect");
		Assert.Equal(2, PlayerPrefs.GetInt("world2alert"));

		menu.gotoStore();
		Assert.Equal("store", Application.loadedLevelName);
		menu.gotoMainMenu();
		Assert.Equal("mainmenu", Application.loadedLevelName);
		// nextLevel steps by the number in the scene name: level1 leads to level2.
		Application.LoadLevel("level1");
		menu.nextLevel();
		Assert.Equal("level2", Application.loadedLevelName);
	}

	[Fact]
	public void SettingsPauseAndSwitchTheVolumes() {
		Audio();
		// toggles gives the menu both mixers, two sprites each and the toggle images that
		// toggleVolume redraws.
		menuController menu = Menu("level1", toggles: true);
		GameObject options = Panel("OptionsPanel");
		// Opening settings pauses time and drops music to -79, and closing restores 1 and 0. With
		// the music pref already at -79 the round trip stays at -79, so closing restores the saved
		// pref rather than 0.
		menu.settingsToggle(options);
		Assert.Equal(new[] { 0f, -79f }, new[] { Time.timeScale, Volume(menu.music) });
		menu.settingsToggle(options);
		Assert.Equal(new[] { 1f, 0f }, new[] { Time.timeScale, Volume(menu.music) });
		PlayerPrefs.SetFloat("music", -79);
		menu.settingsToggle(options);
		menu.settingsToggle(options);
		Assert.Equal(-79f, Volume(menu.music));

		Image soundImage = GameObject.Find("soundToggle").transform.GetChild(0).GetComponent<Image>();
		// Each call flips the mixer and its same-named pref between 0 and -79, showing sprite 1
		// when at -79 and sprite 0 when at 0.
		menu.toggleVolume(menu.sound);
		Assert.Equal(new[] { -79f, -79f }, new[] { Volume(menu.sound), PlayerPrefs.GetFloat("sound") });
		Assert.Same(menu.soundSprites[1], soundImage.sprite);
		menu.toggleVolume(menu.sound);
		Assert.Equal(0f, PlayerPrefs.GetFloat("sound"));
		Assert.Same(menu.soundSprites[0], soundImage.sprite);
		// Music was left at -79, so this toggle brings it back to 0.
		menu.toggleVolume(menu.music);
		Assert.Equal(0f, PlayerPrefs.GetFloat("music"));

		// setVolume reads a Slider on the menu's own object and copies its -30 into both the mixer
		// and the pref.
		menu.gameObject.AddComponent<Slider>().value = -30;
		menu.setVolume(menu.music);
		Assert.Equal(new[] { -30f, -30f }, new[] { Volume(menu.music), PlayerPrefs.GetFloat("music") });

		menu.setLanguage("pr");
		Assert.Equal("pr", PlayerPrefs.GetString("language"));
	}

	static float Volume(UnityEngine.Audio.AudioMixer mixer) {
		mixer.GetFloat("volume", out float volume);
		return volume;
	}

	[Fact]
	public void StoreSellsWorld2AndJerksForCrystals() {
		charController hero = Character();
		Text jerks = Make("jerksText").AddComponent<Text>();
		Text crystals = Make("crystalsText2").AddComponent<Text>();
		// BuyWorld and buy3jerks find these panels by name, so they must exist first.
		foreach (string name in new[] { "worldBought", "notenoughCrystals200", "notenoughCrystals1000", "notenoughCrystals" }) {
			Panel(name);
		}
		menuController menu = Menu("store");
		// 1000 crystals buy world 2 and leave 0, unlocking levelselect2 and level8. Balances of
		// 800 and 100 each fall short and show different panels.
		PlayerPrefs.SetInt("crystals", 1000);
		menu.BuyWorld(2);
		Assert.Equal(new[] { 0, 1, 1 }, new[] { PlayerPrefs.GetInt("crystals"), PlayerPrefs.GetInt("levelselect2"), PlayerPrefs.GetInt("level8") });
		Assert.True(Shown("worldBought"));
		PlayerPrefs.SetInt("crystals", 800);
		menu.BuyWorld(2);
		Assert.True(Shown("notenoughCrystals200"));
		PlayerPrefs.SetInt("crystals", 100);
		menu.BuyWorld(2);
		Assert.True(Shown("notenoughCrystals1000"));

		// Three jerks cost 50: a balance of 50 drops to 0 and shows 3 jerks, while 49 shows the
		// refusal and leaves curJerks at 3.
		PlayerPrefs.SetInt("crystals", 50);
		menu.buy3jerks();
		Assert.Equal(new[] { "0", "3" }, new[] { crystals.text, jerks.text });
		PlayerPrefs.SetInt("crystals", 49);
		menu.buy3jerks();
		Assert.True(Shown("notenoughCrystals"));
		Assert.Equal(3, hero.curJerks);
	}

	[Fact]
	public void ResetWipesProgressAndReloadsTheGame() {
		Audio();
		Make("IAS");
		menuController menu = Menu("level1");
		PlayerPrefs.SetInt("crystals", 500);
		// ResetProgress zeroes the crystals and sets firststart to 1. It destroys the
		// AudioController and IAS objects, sets timeScale back from 0 to 1 and loads the loading
		// scene.
		Time.timeScale = 0;
		menu.ResetProgress();
		Assert.Equal(new[] { 0, 1 }, new[] { PlayerPrefs.GetInt("crystals"), PlayerPrefs.GetInt("firststart") });
		Assert.True(GameObject.Find("AudioController") == null && GameObject.Find("IAS") == null);
		Assert.Equal(1, Time.timeScale);
		Assert.Equal("loading", Application.loadedLevelName);
	}

	[Fact]
	public void RestartKeepsTheJerksAndResetsTheCheckpointOutsideDLevels() {
		charController hero = Character();
		hero.AddJerks(2);
		PlayerPrefs.SetInt("checkpoint", 3);
		menuController menu = Menu("levelD1");
		// In a D level the checkpoint of 3 survives a restart, while in level3 it is reset to 0.
		menu.restartLevel();
		Assert.Equal(3, PlayerPrefs.GetInt("checkpoint"));
		Application.LoadLevel("level3");
		menu.restartLevel();
		Assert.Equal(0, PlayerPrefs.GetInt("checkpoint"));

		// Every object is destroyed here, yet a new character still has 2 jerks, so the count
		// outlives the scene objects.
		Clear();
		Assert.Equal(2, Character().curJerks);
	}

	[Fact]
	public void ButtonsFlipTheirState() {
		Audio();
		// pauseSwapSprite works on the Image under the pause object.
		Make("Image", parent: Make("pause")).AddComponent<Image>();
		menuController menu = Menu("mainmenu");
		GameObject panel = Panel("panel");
		// PressedAnimation sets the "pressed" bool and plays a click through the AudioController.
		menu.PressedAnimation(panel);
		Assert.True(Shown("panel", "pressed"));
		Assert.Contains("AudioSource on AudioController plays", log);

		// dialogToggle and gotoSettings flip "show" and "settings", so the second round turns both
		// off. panelHide only sets "hide".
		menu.dialogToggle(panel);
		menu.gotoSettings(panel);
		menu.panelHide(panel);
		Assert.True(Shown("panel") && Shown("panel", "settings") && Shown("panel", "hide"));
		menu.dialogToggle(panel);
		menu.gotoSettings(panel);
		Assert.False(Shown("panel") || Shown("panel", "settings"));
		menu.toggleVisibility(panel);
		Assert.False(panel.activeSelf);
		menu.toggleVisibility(panel);
		Assert.True(panel.activeSelf);

		menu.pauseNa = new Sprite();
		menu.pausePressed = new Sprite();
		// The sprites alternate, starting with pauseNa.
		menu.pauseSwapSprite();
		Assert.Same(menu.pauseNa, menu.pauseSprite.sprite);
		menu.pauseSwapSprite();
		Assert.Same(menu.pausePressed, menu.pauseSprite.sprite);

		// The first call, on the Linux platform, opens the Google Play page. After switching to
		// iPhone the second call opens the App Store page, and rateusshown is set to 1.
		menu.rateUs();
		Application.platform = RuntimePlatform.IPhonePlayer;
		menu.rateUs();
		Assert.Contains("open URL https://play.google.com/", log);
		Assert.Contains("open URL https://itunes.apple.com/", log);
		Assert.Equal(1, PlayerPrefs.GetInt("rateusshown"));

		Panel("quitDialog");
		// Update checks for Escape being pressed and shows the quit dialog when it is.
		Input.keysDown.Add(KeyCode.Escape);
		Send(menu, "Update");
		Assert.True(Shown("quitDialog"));
	}
}
