/*
 * Exercises the score screen, tutorial, level streaming, camera, clean-up of objects, sound, saved
 * prefs, statistics, ads, leaderboard, news feed, sharing, screenshots and GUITexture scaling
 * through the GameTest harness. Play enters level 1 with the tutorial done, ClearLevel meets that
 * level's 10-light goal on top of Play, and Endless keeps a run going that cannot end. Out
 * captures console output, which is how leaderboard, OpenURL and Android intent calls become
 * visible. Saved reads the prefs file from disk, so tests can tell memory from what was persisted.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Score screen, tutorial, level pieces, camera, clean-up, sound and the services.</summary>
public class ServiceTests : GameTest
{
	/// <summary>
	/// Swaps Console.Out for a StringWriter while the action runs and restores the old writer in
	/// finally, so a throwing action can't leave the console redirected; returns everything
	/// written.
	/// </summary>
	static string Out(Action a)
	{
		TextWriter was = Console.Out;
		StringWriter w = new StringWriter();
		Console.SetOut(w);
		try { a(); } finally { Console.SetOut(was); }
		return w.ToString();
	}

	static string Label(string path) { return Get<Text>(path).text; }

	/// <summary>
	/// Reads prefs.json in the persistent data path as text.
	/// </summary>
	static string Saved() { return File.ReadAllText(Path.Combine(Application.persistentDataPath, "prefs.json")); }

	/// <summary>From the menu into level 1 with the tutorial already done.</summary>
	static void Play()
	{
		StartMenu();
		PlayerPrefs.SetInt("FTUE_COMPLETE", 1);
		Do("click UIRoot/MainMenu(Clone)/Play");
		// The 0.5 s wait lets the level load before the caller acts.
		Do("wait 0.5");
	}

	/// <summary>Level 1's goal met: the score screen opens 1 s later.</summary>
	static void ClearLevel()
	{
		Play();
		Do("wait 1");
		// Setting LightsCollected to the goal of 10 clears the level; the 1.2 s wait covers the 1
		// s delay before the score screen.
		LevelController.instance.LightsCollected = 10;
		Do("wait 1.2");
	}

	/// <summary>A run that goes on: the player can't die and the goal (10 lights) stays out of reach.</summary>
	static void Endless()
	{
		Play();
		// Invisibility for 60 s outlasts every wait these tests take, and -1000 collected keeps
		// the goal of 10 unreachable.
		PlayerController.instance.MakeInvisibleForTime(60);
		LevelController.instance.LightsCollected = -1000;
		// No power-up pickups: a warp would widen the camera's view.
		Find("Level/PowerUps").SetActive(false);
	}

	static void WaitFor(string path)
	{
		// Polls in 0.1 s steps at most 300 times, or 30 s, then asserts, so a missing object fails
		// the test instead of hanging.
		for (int i = 0; i < 300 && Find(path) == null; i++) Do("wait 0.1");
		Assert.NotNull(Find(path));
	}

	[Fact]
	public void ScoreScreenPaysAClearedLevelAndNextPlaysTheFollowingOne()
	{
		ClearLevel();
		int score = LevelController.instance.Score;
		// Clearing pays 50 plus the run's coins onto the 100 start; on a first clear Best shows
		// this run's score.
		Assert.Equal(150 + Global.currentRunCoinCount, Global.lightCount);
		Assert.Equal("50", Label("UIRoot/Score(Clone)/Reward"));
		Assert.Equal("" + score, Label("UIRoot/Score(Clone)/Best"));
		Assert.Equal("Next", Label("UIRoot/Score(Clone)/0/Label"));
		// Next, button 0, loads level 2, whose number starts the HUD message.
		Do("click UIRoot/Score(Clone)/0");
		Do("wait 0.5");
		Assert.Null(Find("UIRoot/Score(Clone)"));
		Assert.StartsWith("Level 2", Label("UIRoot/Hud(Clone)/Message"));
	}

	[Theory]
	[InlineData(0, false)]
	[InlineData(100000, true)]
	public void BestScoreIsSavedPerLevelOnlyWhenBeaten(int best, bool kept)
	{
		// A stored best of 0 is beaten and replaced by the score, while 100000 is kept. In both
		// cases Best shows the stored value, and another level's Score2 is untouched.
		StartMenu();
		AppPrefs.SetInt("Score1", best);
		AppPrefs.SetInt("Score2", 7);
		ClearLevel();
		int score = LevelController.instance.Score;
		Assert.Equal(kept ? best : score, AppPrefs.GetInt("Score1"));
		Assert.Equal("" + AppPrefs.GetInt("Score1"), Label("UIRoot/Score(Clone)/Best"));
		Assert.Equal(7, AppPrefs.GetInt("Score2"));
	}

	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void TutorialShowsItsHintsAndEndsForGood(bool guardInReach)
	{
		// StartRun begins a run whose tutorial opens with its story message.
		StartRun();
		Assert.StartsWith("Orcs have stolen", Label("UIRoot/TutorialBox(Clone)/Box/Message"));
		// A tap closes each box; the next box opens later in the run, so WaitFor polls for it.
		Do("tap");
		Assert.Null(Find("UIRoot/TutorialBox(Clone)"));
		WaitFor("UIRoot/TutorialBox(Clone)");
		Assert.Equal("Tap on screen to jump", Label("UIRoot/TutorialBox(Clone)/Box/Message"));
		Do("tap");
		WaitFor("UIRoot/TutorialBox(Clone)");
		Assert.Equal("Long touch on screen to double jump", Label("UIRoot/TutorialBox(Clone)/Box/Message"));
		if (guardInReach) {
			// The enemy step passes while the double-jump box is open.
			Find("Level/Guards").transform.GetChild(0).position = PlayerController.instance.transform.position + Vector3.right * 2.5f;
			Do("wait 0.1");
		}
		Do("tap");
		// The last tap ends the tutorial for good: its manager is gone and FTUE_COMPLETE is 1, so
		// Scene3 loaded afterwards shows no box.
		Assert.Null(TutorialManager.Instance);
		Assert.Equal(1, PlayerPrefs.GetInt("FTUE_COMPLETE"));
		Application.LoadLevel("Scene3");
		Do("wait 3");
		Assert.Null(Find("UIRoot/TutorialBox(Clone)"));
		Assert.Null(TutorialManager.Instance);
	}

	[Fact]
	public void LevelPiecesKeepComingAheadOfTheCameraAndOldOnesGo()
	{
		Endless();
		Transform cam = Camera.main.transform, ground = Find("Level/Ground").transform, guards = Find("Level/Guards").transform;
		// After 15 s the camera is past x 80. At least one active ground piece starts more than 10
		// units ahead of it, none ends more than 16 units behind it, and five or fewer ground
		// children exist, so pieces are reused rather than piling up.
		Do("wait 15");
		Assert.True(cam.position.x > 80);
		var segs = ground.Cast<Transform>().Where(t => t.gameObject.activeSelf).Select(t => t.GetComponent<ObjectSegment>()).ToList();
		Assert.Contains(segs, s => s.transform.position.x > cam.position.x + 10);
		Assert.All(segs, s => Assert.True(s.endpoint.position.x > cam.position.x - 16));
		Assert.True(ground.childCount <= 5, "ground reused " + ground.childCount);
		// One to three guards exist, none more than 16 units behind the camera.
		Assert.InRange(guards.childCount, 1, 3);
		Assert.All(guards.Cast<Transform>(), g => Assert.True(g.position.x > cam.position.x - 16));
	}

	[Fact]
	public void CameraFollowsWithinItsBoundsAndZoomsDuringTheSwordAttack()
	{
		Play();
		Camera cam = Camera.main;
		Transform player = PlayerController.instance.transform;
		Do("wait 1");
		// The camera trails the player by at most 1.5 units in x; with the player below y 1 it
		// holds y 2, and the field of view is 17.
		Assert.InRange(cam.transform.position.x, player.position.x - 1.5f, player.position.x);
		Assert.True(player.position.y < 1 && Math.Abs(cam.transform.position.y - 2) < 0.01f);
		Assert.Equal(17, cam.fieldOfView);
		// Attack followed by a tap starts the sword attack. One second in, the view has narrowed
		// to about 14, and 3 s later it is back near 17.
		Do("click UIRoot/Hud(Clone)/Attack");
		Do("tap");
		Do("wait 1");
		Assert.InRange(cam.fieldOfView, 14, 14.2f);
		Do("wait 3");
		Assert.InRange(cam.fieldOfView, 16.8f, 17);
	}

	[Fact]
	public void ObjectsThatFallOrStayOffScreenGo()
	{
		Endless();
		Vector3 c = Camera.main.transform.position;
		// The bat is placed over the camera, one orc far behind at x -40 and another on the ground
		// ahead; after 1 s all three still exist.
		GameObject bat = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Prefabs/Level/Bat"));
		bat.transform.position = new Vector3(c.x, 5, 0);
		GameObject orc = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Prefabs/Level/Orc"));
		orc.transform.position = new Vector3(-40, 3, 0);
		GameObject landed = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Prefabs/Level/Orc"));
		landed.transform.position = new Vector3(c.x + 6, 0.8f, 0);
		Do("wait 1");
		// These asserts use Unity's bool conversion of objects, which turns false once an object
		// is destroyed.
		Assert.True(orc && bat && landed);
		// Off the ground it lasts 1 s, before it is down at y -10.
		landed.transform.position = new Vector3(-40, 0.8f, 0);
		Do("wait 1.2");
		// Objects left behind the camera go within 1.2 s, while the bat lasts past 8 s and is gone
		// 3 s later.
		Assert.False(orc);
		Assert.False(landed);
		Do("wait 8");
		Assert.True(bat);
		Do("wait 3");
		Assert.False(bat);
	}

	[Fact]
	public void SoundPlaysMusicAndStepsUntilTheSwitchTurnsItOff()
	{
		Play();
		AudioSource music = Find("AudioController(Clone)/Music").GetComponent<AudioSource>();
		AudioSource steps = Find("Sword(Clone)/Steps").GetComponent<AudioSource>();
		Do("wait 1");
		// During a run, the music, the steps and the button-click source are all playing.
		Assert.True(music.isPlaying && steps.isPlaying && Find("AudioController(Clone)/Button").GetComponent<AudioSource>().isPlaying);
		// Back on the menu, Sound turns the music off and shows its Off icon. In the next run the
		// player is running, but steps, looked up again for this run's player, and music stay
		// silent.
		StartMenu();
		Do("click UIRoot/MainMenu(Clone)/Sound");
		Assert.False(music.isPlaying);
		Assert.NotNull(Find("UIRoot/MainMenu(Clone)/Sound/Off"));
		Do("click UIRoot/MainMenu(Clone)/Play");
		Do("wait 1.5");
		Assert.Equal(PlayerStates.Running, PlayerController.instance.playerState);
		Assert.False(Find("Sword(Clone)/Steps").GetComponent<AudioSource>().isPlaying);
		Assert.False(music.isPlaying);
	}

	static void Relaunch()
	{
		// Reset drops the in-memory state, so the StartMenu that follows works only from what was
		// saved.
		EngineHost.Reset();
		StartMenu();
	}

	[Fact]
	public void SavedLightsAreEncrypted()
	{
		StartMenu();
		Global.lightCount = 4321;
		Global.SaveLights();
		// Neither the value 4321 nor the key name Lights appears in the file.
		Assert.DoesNotContain("4321", Saved());
		Assert.DoesNotContain("Lights", Saved());
	}

	[Fact]
	public void AppPrefsReachTheSavedFileOnlyOnFlush()
	{
		StartMenu();
		AppPrefs.SetInt("CI", 3);
		AppPrefs.SetString("Name", "abc");
		// Set values read back at once from memory, but they reach the file only on Flush.
		Assert.Equal(3, AppPrefs.GetInt("CI"));
		Assert.Equal("abc", AppPrefs.GetString("Name", ""));
		Assert.DoesNotContain("abc", Saved());
		AppPrefs.Flush();
		Assert.Contains("abc", Saved());
	}

	[Fact]
	public void TheScoreScreenSavesTheNextLevelAndTheBestScoreForTheNextLaunch()
	{
		ClearLevel();
		int score = LevelController.instance.Score;
		// Quitting here: the next launch reads only what reached the file.
		EngineHost.Reset();
		// After a reset, AppPrefs are read as one JSON string stored under the PlayerPrefs key
		// AppPrefs, with values quoted as strings: Level holds the next level and Score1 the best
		// score.
		string saved = PlayerPrefs.GetString("AppPrefs", "");
		Assert.Contains("\"Level\":\"2\"", saved);
		Assert.Contains("\"Score1\":\"" + score + "\"", saved);
	}

	[Fact]
	public void StatisticsCountRunsRetriesAndPlayTimeAndKeepThemAcrossLaunches()
	{
		ClearLevel();
		int coins = StatsManager.I.Data.tcc;
		Assert.True(coins > 0);
		// Next starts level 2, and Pause followed by button 1 of the pause screen counts as one
		// retry.
		Do("click UIRoot/Score(Clone)/0");
		Do("wait 2");
		Do("click UIRoot/Hud(Clone)/Pause");
		Do("click UIRoot/Pause(Clone)/1");
		Do("wait 1");
		// End of input on the menu: the play time of the whole launch, runs included, is saved.
		int played = (int)Time.time;
		// Pausing the host ends input on the menu and saves the play time, counted in whole
		// seconds.
		EngineHost.Pause();
		Relaunch();
		Do("click UIRoot/MainMenu(Clone)/Credits");
		string rows = string.Join("|", Find("UIRoot/Credits(Clone)/Items").GetComponentsInChildren<Text>().Select(t => t.text));
		Assert.Contains("Total Game Duration : " + played + "|", rows);
		Assert.Contains("Total Retries : 1|", rows);
		// The single cleared run's coins are both the total and the highest for one run.
		Assert.Contains("Total Coins Collected : " + coins + "|Highes Coin in single run : " + coins + "|", rows);
		Assert.EndsWith("Total Runs : 1", rows);
	}

	[Fact]
	public void StatsKeepTheHighestCoinsOfARunAndCountPlayTimeOnce()
	{
		StatsManager s = StatsManager.I;
		// Works on StatsManager directly, with no scene. hcs keeps the largest run's coins (30,
		// then 45), while tcc sums all three: 30 + 10 + 45 = 85.
		s.Init();
		s.AddEvent(StatEventType.CoinCollectedOnRunEnd, 30);
		s.AddEvent(StatEventType.CoinCollectedOnRunEnd, 10);
		Assert.Equal(30, s.Data.hcs);
		s.AddEvent(StatEventType.CoinCollectedOnRunEnd, 45);
		Assert.Equal(45, s.Data.hcs);
		Assert.Equal(85, s.Data.tcc);
		// Play time is not summed: GameClose with 12.7 and then 20.2 leaves 20.
		s.AddEvent(StatEventType.GameClose, 12.7f);
		s.AddEvent(StatEventType.GameClose, 20.2f);
		Assert.Equal(20, s.Data.tdg);
	}

	[Fact]
	public void AdsAreCachedShownAndRewardedAndTheBannerShowsOnlyInTheMenu()
	{
		StartMenu();
		admob.Admob ads = admob.Admob.Instance();
		Assert.True(ads.isBannerVisible() && ads.isRewardedVideoReady() && ads.isInterstitialReady());
		int lights = Global.lightCount, watched = StatsManager.I.Data.aw;
		bool finished = false, closed = false;
		// ShowInterstitial(true) fires onVideoAdFinish but not onVideoAdClosed, pays 50 lights and
		// counts one watched ad.
		MineTo.DAdController.onVideoAdFinish = () => finished = true;
		MineTo.DAdController.onVideoAdClosed = () => closed = true;
		Assert.True(MineTo.DAdController.ShowInterstitial(true));
		Assert.True(finished && !closed);
		Assert.Equal(lights + 50, Global.lightCount);
		Assert.Equal(watched + 1, StatsManager.I.Data.aw);
		Assert.True(ads.isRewardedVideoReady());
		// ShowRewardVideo then pays rewardForAd on top and leaves the watched count as it was.
		Assert.True(MineTo.DAdController.ShowRewardVideo());
		Assert.Equal(lights + 50 + GameConstants.rewardForAd, Global.lightCount);
		Assert.Equal(watched + 1, StatsManager.I.Data.aw);
		// Entering a run hides the banner.
		Do("click UIRoot/MainMenu(Clone)/Play");
		Do("wait 0.1");
		Assert.False(ads.isBannerVisible());
	}

	[Fact]
	public void LeaderboardSignsInFirstAndShowsTheTotalOfTheBestScores()
	{
		StartMenu();
		// Score1 and Score9 sum to 900321, the total reported for the leaderboard id once sign-in
		// succeeds.
		AppPrefs.SetInt("Score1", 400000);
		AppPrefs.SetInt("Score9", 500321);
		Global.isAuthenticated = false;
		string shown = Out(() => Do("click UIRoot/MainMenu(Clone)/LeaderBoard"));
		Assert.True(Global.isAuthenticated);
		Assert.Contains(GameConstants.leaderboardID + ": 900321", shown);
		// The next sign-in (each menu load signs in) no longer opens the board.
		Assert.DoesNotContain("Leaderboards:", Out(() => { Application.LoadLevel("Menu"); Do("wait 1.5"); }));
	}

	[Theory]
	[InlineData("x {\"game\":{\"v\":\"1.1\",\"f\":1}}", "Good News\nA new version of game is available on Store.", "GO")]
	[InlineData("{\"game\":{\"v\":\"1.0.01\",\"f\":1},\"news\":{\"show\":1,\"id\":\"a.b\",\"m\":\"Try it\",\"link\":\"L\"}}", "Try it", "CLOSE GO")]
	public void NewsFeedOffersANewerVersionOrANewsItemOnTheMenu(string feed, string message, string buttons)
	{
		Application.LoadLevel("Menu");
		Do("wait 0.1");
		// ParseData is private, so the feed text reaches the scene's GameNewsFeed through
		// reflection; the popup is open after 7.5 s.
		typeof(GameNewsFeed).GetMethod("ParseData", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Get<GameNewsFeed>("GameNewsFeed"), new object[] { feed });
		Do("wait 7.5");
		GameObject popup = Find("UIRoot/Popup(Clone)");
		Assert.Equal(message, Label("UIRoot/Popup(Clone)/Message"));
		// Buttons are listed by their labels. With CLOSE and GO, GO is button 1; with GO alone it
		// is button 0. Clicking GO writes an OpenURL call.
		Assert.Equal(buttons, string.Join(" ", popup.GetComponentsInChildren<Button>().Select(b => b.gameObject.GetComponentInChildren<Text>().text)));
		Assert.Contains("OpenURL ", Out(() => Do("click UIRoot/Popup(Clone)/Buttons/" + (buttons.Length > 2 ? 1 : 0))));
	}

	[Theory]
	[InlineData("1.0.02", true)]
	[InlineData("1.0.10", true)]
	[InlineData("2.0", true)]
	[InlineData("1.0.01", false)]
	[InlineData("1.0", false)]
	[InlineData("1.0.1.5", false)]
	[InlineData("0.9.9", false)]
	public void VersionCompareIsTrueOnlyForANewerVersion(string live, bool newer)
	{
		Assert.Equal(newer, GameNewsFeed.VersionCompare(live, "1.0.01"));
	}

	[Fact]
	public void ShareSendsAnAndroidIntentWithTheGamesText()
	{
		ClearLevel();
		// Score screen button 1 shares, and the Android intent calls show up as console lines,
		// with the shared text starting "Try #" and the game name.
		string log = Out(() => Do("click UIRoot/Score(Clone)/1"));
		Assert.Contains("putExtra(null, Try #" + GameConstants.gameName, log);
		Assert.Contains("startActivity(android.content.Intent.createChooser())", log);
	}

	[Fact]
	public void ScreenshotsAreTakenAtFpsCountingUpOrDownToMaxshots()
	{
		string dir = Path.Combine(Application.persistentDataPath, "ScreenShots");
		Directory.CreateDirectory(dir);
		// up counts from 0 and writes shots_ files; down counts from maxshots - 1 downward, and
		// its object name becomes its path inside ScreenShots. After 0.1 s each has written its
		// first file, shots_0 and down_2, and after another second all three each.
		TakeScreenShots up = new GameObject("Up").AddComponent<TakeScreenShots>();
		TakeScreenShots down = new GameObject("Down").AddComponent<TakeScreenShots>();
		up.startTake = down.startTake = down.reverse = true;
		up.maxshots = down.maxshots = 3;
		down.name = "ScreenShots/down_";
		Do("wait 0.1");
		Assert.Equal(new[] { "down_2.png", "shots_0.png" }, Directory.GetFiles(dir).Select(Path.GetFileName).OrderBy(f => f));
		Do("wait 1");
		Assert.Equal(new[] { "down_0.png", "down_1.png", "down_2.png", "shots_0.png", "shots_1.png", "shots_2.png" }, Directory.GetFiles(dir).Select(Path.GetFileName).OrderBy(f => f));
	}

	[Fact]
	public void GUITexturePortingStretchesItsTextureToTheScreen()
	{
		GameObject go = new GameObject("Back");
		go.AddComponent<GUITexture>();
		go.AddComponent<GUITexturePorting>();
		Do("wait 0.1");
		// pixelInset must cover the whole screen from 0,0.
		Assert.True(go.GetComponent<GUITexture>().pixelInset == new Rect(0, 0, Screen.width, Screen.height));
	}
}
