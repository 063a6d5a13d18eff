/*
 * Covers a launch from the Menu scene: first-run defaults, sign-in a second later, the quit
 * prompt, the splash and its loading bar, the menu's buttons, popups and the wipe on a new prefs
 * version. Launch loads Menu and steps 0.1 s. Menu, Popup and Splash hold the UIRoot paths that
 * the tests click through Do, which answers an empty string when a click lands.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class StartTests : GameTest
{
	const string Menu = "UIRoot/MainMenu(Clone)/", Popup = "UIRoot/Popup(Clone)/", Splash = "UIRoot/Instructions(Clone)/";

	static void Launch()
	{
		Application.LoadLevel("Menu");
		Do("wait 0.1");
	}

	[Fact]
	public void LaunchLoadsANewPlayerSignsInASecondLaterAndEscapeAsksToQuit()
	{
		Global.isAuthenticated = false;
		Application.LoadLevel("Menu");
		// At 0.9 s a new player has 100 lights, the Sword and music on, but is not yet signed in;
		// by 1.2 s sign-in has happened.
		Do("wait 0.9");
		Assert.Equal(100, Global.lightCount);
		Assert.Equal("Sword", Global.currentCharacter);
		Assert.True(AudioController.IsMusic);
		Assert.True(LevelController.MaxLevels > 0);
		Assert.False(Global.isAuthenticated);
		Do("wait 0.3");
		Assert.True(Global.isAuthenticated);
		// Escape opens the quit popup; its OK button, 1, is full size after 1.2 s, and clicking it
		// requests quit.
		Do("key Escape");
		Assert.Contains("quit", Get<Text>(Popup + "Message").text);
		// Its buttons grow in after their delay.
		Assert.Equal(Vector3.zero, Find(Popup + "Buttons/1").transform.localScale);
		Do("wait 1.2");
		Assert.Equal(Vector3.one, Find(Popup + "Buttons/1").transform.localScale);
		Do("click " + Popup + "Buttons/1");
		Assert.True(EngineHost.QuitRequested);
	}

	[Fact]
	public void SplashPicksThePhoneLayoutFillsTheBarAndATapOpensTheMenu()
	{
		Application.LoadLevel("Menu");
		Do("wait 1");
		// The stand-in screen is 1920x1080 (aspect 1.78): a phone.
		Assert.False(Global.isTargetDeviceIpad());
		Assert.Null(Find(Splash + "iPad"));
		Assert.NotNull(Find(Splash + "iPhone"));
		Assert.NotNull(Find(Splash + "Splash"));
		Assert.Null(Find("UIRoot/MainMenu(Clone)"));
		// The bar starts empty.
		Assert.Equal(0, Get<Image>(Splash + "iPhone/Bar").fillAmount);
		// The opening image fades for 1.5 s once its 2 s are up.
		Do("wait 1.75");
		// Midway through the fade, the image's red channel is near 0.5.
		Assert.InRange(Get<Image>(Splash + "Splash").color.r, 0.4f, 0.6f);
		Do("wait 1.5");
		// By 3.25 s the opening image is gone and the bar is partly full; a tap on Tap closes the
		// splash and shows the menu.
		Assert.Null(Find(Splash + "Splash"));
		Assert.InRange(Get<Image>(Splash + "iPhone/Bar").fillAmount, 0.1f, 0.9f);
		Assert.Equal("", Do("click " + Splash + "Tap"));
		Assert.Null(Find("UIRoot/Instructions(Clone)"));
		Assert.NotNull(Find(Menu + "Play"));
	}

	[Fact]
	public void MenuButtonsOpenTheirScreensAndCloseBackToTheMenu()
	{
		StartMenu();
		Assert.Equal("Sword", Get<Image>(Menu + "Character/Icon").sprite.name);
		// Each pair names a menu button and the control that closes its screen; Play is gone while
		// the screen is open and back after closing.
		string[,] ways = {
			{ "Character", "PowerUpStore(Clone)/Close" }, { "Store", "InAppPurchase(Clone)/0" },
			{ "FreeLights", "FreeLight(Clone)/0" }, { "Credits", "Credits(Clone)/Close" }
		};
		for (int i = 0; i < ways.GetLength(0); i++) {
			Assert.Equal("", Do("click " + Menu + ways[i, 0]));
			Assert.Null(Find(Menu + "Play"));
			Assert.Equal("", Do("click UIRoot/" + ways[i, 1]));
			Assert.NotNull(Find(Menu + "Play"));
		}
		Do("click " + Menu + "Sound");
		Assert.False(AudioController.IsMusic);
		Assert.Null(Find(Menu + "Sound/On"));
		Assert.NotNull(Find(Menu + "Sound/Off"));
		// Play sets currentLevel back to 1 from 4 and brings up GamePlay.
		LevelController.currentLevel = 4;
		Do("click " + Menu + "Play");
		Assert.Equal(1, LevelController.currentLevel);
		Assert.NotNull(Find("GamePlay"));
	}

	[Fact]
	public void PopupButtonsGrowInRunTheirActionAndClose()
	{
		StartMenu();
		// The popup pauses with timeScale 0, and cancelling puts back the 0.5 held before rather
		// than 1, without requesting quit.
		Time.timeScale = 0.5f;
		Do("key Escape");
		Assert.Equal(0f, Time.timeScale);
		Do("wait 1.5");
		Assert.Equal("CANCEL", Get<Text>(Popup + "Buttons/0/Label").text);
		Assert.Equal("OK", Get<Text>(Popup + "Buttons/1/Label").text);
		Assert.Equal(1f, Find(Popup + "Buttons/1").transform.localScale.x, 3);
		Do("click " + Popup + "Buttons/0");
		Assert.Null(Find("UIRoot/Popup(Clone)"));
		Assert.Equal(0.5f, Time.timeScale);
		Assert.False(EngineHost.QuitRequested);
	}

	[Fact]
	public void FBLeaderBoardCloseButtonRemovesIt()
	{
		Launch();
		// The Facebook leaderboard labels its Close button with UILabel. After 1.5 s the button is
		// full size, and once removed the board can be created again.
		FBLeaderBoardUI.CreateUI();
		Do("wait 1.5");
		string close = "UIRoot/FBLeaderBoard(Clone)/Layout.Vertical/Layout.Horizontal/Image Button";
		Assert.Equal("CLOSE", Get<UILabel>(close + "/UILabel").text);
		Assert.Equal(1f, Find(close).transform.localScale.x, 3);
		Assert.Equal("", Do("click " + close));
		Assert.Null(Find("UIRoot/FBLeaderBoard(Clone)"));
		FBLeaderBoardUI.CreateUI();
		Assert.NotNull(Find("UIRoot/FBLeaderBoard(Clone)"));
	}

	static void StorePlayer()
	{
		// Writes a player that differs from the defaults (7 lights, character 2 owned and chosen,
		// music off) and flushes it to the file.
		EncryptedPlayerPref.SetInt("Lights", 7);
		AppPrefs.SetInt("CI", 2);
		AppPrefs.SetInt("CP2", 1);
		AppPrefs.SetInt("IsMusic", 0);
		AppPrefs.Flush();
	}

	[Fact]
	public void ANewPrefsVersionWipesThePrefsOnceAndLaterLaunchesKeepThem()
	{
		// With version 4 stored, the first launch wipes the stored player back to defaults. The
		// same data stored again then survives a reset and launch, so the wipe happens once.
		PlayerPrefs.SetInt("KEY_PREFS_VERSION", 4);
		StorePlayer();
		Launch();
		Assert.Equal(100, Global.lightCount);
		Assert.Equal("Sword", Global.currentCharacter);
		Assert.Equal(0, Global.purchasedCharacters[2]);
		Assert.True(AudioController.IsMusic);
		StorePlayer();
		EngineHost.Reset();
		Launch();
		Assert.Equal(7, Global.lightCount);
		// CI 2 is read back as Sword3.
		Assert.Equal("Sword3", Global.currentCharacter);
		Assert.Equal(1, Global.purchasedCharacters[2]);
		Assert.False(AudioController.IsMusic);
	}

	[Fact]
	public void APopupWithoutButtonsGetsCloseAndAKeptButtonLeavesItOpen()
	{
		Launch();
		// CreateUI with only a message adds a single CLOSE button.
		PopupUI.CreateUI("Hi");
		Do("wait 0.1");
		Assert.Equal("Hi", Get<Text>(Popup + "Message").text);
		Assert.Equal("CLOSE", Get<Text>(Popup + "Buttons/0/Label").text);
		Assert.Null(Find(Popup + "Buttons/1"));
		Do("click " + Popup + "Buttons/0");
		Assert.Null(Find("UIRoot/Popup(Clone)"));
		int runs = 0;
		// A button built with false runs its action without closing the popup, so two clicks give
		// two runs and the popup stays open.
		PopupUI.CreateUI("News", new[] { new ButtonStat("GO", () => runs++, false) });
		Do("click " + Popup + "Buttons/0");
		Do("click " + Popup + "Buttons/0");
		Assert.Equal(2, runs);
		Assert.NotNull(Find("UIRoot/Popup(Clone)"));
	}
}
