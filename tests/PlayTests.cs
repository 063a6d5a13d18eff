/*
 * Plays runs through the game's scenes with typed commands and checks jumping, attacks, enemies,
 * pickups, power-ups, death and revive, pausing and each kind of level goal. Play opens the menu
 * and starts a run at a chosen level and character, and most tests start by tapping to begin
 * running. Calm switches the enemy spawners off. Fall drops the player past the death line. Enemy
 * places a prefab enemy on the run. Every assertion on the HUD goes through scene paths, so the
 * tests rely on the names of prefab clones such as Hud(Clone).
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>A run in Scene3 (jobs 14 to 22) and the level goal rules.</summary>
public class PlayTests : GameTest
{
	/// <summary>
	/// Ends in '/' so a child's name can be appended.
	/// </summary>
	const string Hud = "UIRoot/Hud(Clone)/";

	static PlayerController P { get { return PlayerController.instance; } }
	static LevelController LC { get { return LevelController.instance; } }

	/// <summary>Clicks Play on the main menu and picks the level and character before the run's
	/// first frame; on a new install the tutorial's intro box holds the player still until a tap.</summary>
	static void Play(int level, string character = "Sword")
	{
		StartMenu();
		Global.currentCharacter = character;
		EngineHost.Click(Find("UIRoot/MainMenu(Clone)/Play"));
		LevelController.currentLevel = level;
		Do("wait 0.5");
	}

	/// <summary>Turns both enemy spawners off, as SetDifficulty does on early levels.</summary>
	static void Calm()
	{
		LC.runnableEnemy.SetActive(false);
		LC.flyingEnemy.SetActive(false);
	}

	/// <summary>The goal panels' texts: name, value, name, value.</summary>
	static string[] Panels()
	{
		// Texts come in tree order, which callers index as name then value: Panels()[1] is the
		// first panel's value.
		return Array.ConvertAll(Find(Hud + "Missions").GetComponentsInChildren<Text>(), t => t.text);
	}

	static string Label(string path)
	{
		return Get<Text>("UIRoot/" + path).text;
	}

	/// <summary>Drops the player below y -5 and waits for the revive offer.</summary>
	static void Fall()
	{
		P.transform.position = new Vector3(P.transform.position.x, -6, 0);
		Do("wait 1.1");
	}

	static EnemyController Enemy(float x, string kind = "Orc")
	{
		GameObject enemy = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Prefabs/Level/" + kind));
		enemy.transform.position = new Vector3(x, 0.8f, 0);
		return enemy.GetComponent<EnemyController>();
	}

	[Fact]
	public void ARunPlacesTheSelectedCharacterAndShowsTheLevelGoal()
	{
		Play(2, "Sword3");
		Transform player = Find("Sword3(Clone)").transform;
		Assert.Same(player, SmoothFollow2D.instance.target);
		// The clock already reads 29 of the 30 seconds when checked.
		Assert.Equal(new[] { "Time Left", "29" }, Panels());
		Assert.Equal("Level 2\nStay alive for 30 seconds.", Label("Hud(Clone)/Message"));
		// Level 2 spawns ground enemies only.
		Assert.True(LC.runnableEnemy.activeSelf);
		Assert.False(LC.flyingEnemy.activeSelf);
		Do("tap");
		Do("wait 2");
		// Two seconds into running, the camera trails the player by at most 2 units and is never
		// ahead of it.
		Assert.InRange(Find("Main Camera").transform.position.x, player.position.x - 2, player.position.x);
		Do("wait 3");
		Assert.Null(Get<Text>(Hud + "Message"));
	}

	[Fact]
	public void TapsJumpAndDoubleJumpTheDistanceIsTheScoreAndAFallDies()
	{
		Play(1);
		Do("tap");
		Do("wait 0.5");
		// One tap starts the run, and the next two, 0.3 s apart, make a double jump.
		Assert.Equal(PlayerStates.Running, P.playerState);
		Do("tap");
		Do("wait 0.3");
		Do("tap");
		float top = 0;
		// The peak over 30 frames is kept, not a single sample, so the check does not hang on the
		// frame the top falls on.
		for (int i = 0; i < 30; i++) {
			EngineHost.Frame();
			top = Mathf.Max(top, P.transform.position.y);
		}
		Assert.InRange(top, 4.5f, 7);
		// Runs on to the tutorial's jump hint, which holds the player.
		Do("wait 3.5");
		// The score is the distance run: 10 to 16 here, at speeds above 6. The HUD shows it as
		// plain digits.
		Assert.True(P.speed > 6);
		Assert.InRange(LC.Score, 10, 16);
		Assert.Equal("" + LC.Score, Label("Hud(Clone)/Score"));
		Fall();
		Assert.Equal(PlayerStates.Die, P.playerState);
		Assert.NotNull(Find("UIRoot/Revive(Clone)"));
	}

	[Theory]
	[InlineData("Sword", true)]
	[InlineData("Sword2", false)]
	[InlineData("Sword3", true)]
	[InlineData("Sword4", false)]
	[InlineData("Sword5", false)]
	public void EachAttackKillsTheEnemyAheadAndTheButtonComesBackAfterTheRing(string character, bool melee)
	{
		Play(1, character);
		EnemyController orc = Enemy(4);
		Do("click " + Hud + "Attack");
		// The attack button is removed while its cooldown ring fills.
		Assert.Null(Find(Hud + "Attack"));
		Do("wait 0.8");
		Assert.Equal(EnemyController.EnemyStates.Die, orc.state);
		// Only Sword and Sword3 are melee in these rows.
		if (melee) {
			// The body met it while attacking: a counted kill in slow motion.
			Assert.Equal(1, LC.EnemyKilled);
			Assert.Equal(0.5f, Time.timeScale);
		}
		// 0.8 s after the attack the ring is between half and 0.9 full, and three more seconds
		// bring the button back.
		Assert.InRange(Get<Image>(Hud + "Circle").fillAmount, 0.5f, 0.9f);
		Do("wait 3");
		Assert.NotNull(Find(Hud + "Attack"));
	}

	[Fact]
	public void EnemiesSpawnAheadStandThenChaseAndAttackOncePassed()
	{
		Play(2);
		// Orcs only: a spear attack outlasts the check below, while a troll's may be over by then.
		LC.runnableEnemy.GetComponent<EnemySpawner>().enemies = new[] { (GameObject)Resources.Load("Prefabs/Level/Orc") };
		EnemyController enemy = null;
		// Polls every half second for up to ten seconds for the first ground enemy.
		for (int i = 0; i < 20 && enemy == null; i++) {
			Do("wait 0.5");
			enemy = Array.Find(UnityEngine.Object.FindObjectsOfType<EnemyController>(), e => e.type == EnemyController.EnemyType.Runnable);
		}
		float x = enemy.transform.position.x;
		// Ground enemies appear 13 to 15 units along x.
		Assert.InRange(x, 13, 15);
		Do("wait 1");
		// It stands still while the player is behind it.
		Assert.Equal(x, enemy.transform.position.x);
		// Putting the player 3 units past it counts it as avoided and sets it chasing to the
		// right.
		P.transform.position = new Vector3(x + 3, P.transform.position.y, 0);
		Do("wait 0.2");
		Assert.Equal(1, LC.EnemyAvoided);
		Assert.True(enemy.transform.position.x > x);
		Do("wait 1");
		Assert.Equal(EnemyController.EnemyStates.Attack, enemy.state);
		// A guard's and a troll's attack end too: each attacks once, then stands.
		P.MakeInvisibleForTime(60);
		// Both are placed one unit ahead of the player.
		EnemyController[] near = Array.ConvertAll(new[] { "Guard", "Troll" }, kind => Enemy(P.transform.position.x + 1, kind));
		Do("wait 1.5");
		Assert.All(near, e => Assert.Equal(EnemyController.EnemyStates.Freeze, e.state));
	}

	[Fact]
	public void ALightCountsTimesBothMultipliersAndASunLightensTheDark()
	{
		Play(1);
		// CoinMultiplier at level 2 and multiplierLevel 2 make one light worth 6.
		Array.Find(PowerUpController.Instance.AllPowerUps, p => p.powerType == PowerUpTypes.CoinMultiplier).currentLevel = 2;
		Global.multiplierLevel = 2;
		int lights = Global.lightCount;
		GameObject light = Find("Level/Lights").transform.GetChild(0).gameObject;
		light.transform.position = P.transform.position;
		Do("wait 0.1");
		// Power-up x3 times coin meter x2.
		Assert.False(light.activeSelf);
		Assert.Equal(lights + 6, Global.lightCount);
		Assert.Equal(6, LC.LightsCollected);
		Assert.Equal("6", Panels()[1]);
		// Six lights fill 0.06 of the coin meter.
		Assert.Equal(0.06f, BorderUI.instance.coinMeter.fillAmount, 3);
		Image dark = Get<Image>(Hud + "BlackEffect");
		float alpha = dark.color.a;
		GameObject sun = Find("Sun(Clone)");
		sun.transform.position = P.transform.position;
		Do("wait 0.1");
		Assert.True(sun == null);
		// The sun goes on pickup and takes 0.3 off the dark overlay's alpha.
		Assert.Equal(alpha - 0.3f, dark.color.a, 3);
	}

	[Fact]
	public void APickupStartsItsPowerUpForTheUpgradedSecondsARepeatRestartsItAndItsBarDrainsAndGoes()
	{
		StartMenu();
		PlayerPrefs.SetInt("FTUE_COMPLETE", 1);
		// 150 lights pay for the upgrade below.
		Global.lightCount = 150;
		Do("click UIRoot/MainMenu(Clone)/Character");
		// The jet pack's row: 4 seconds become 6.
		Do("click UIRoot/PowerUpStore(Clone)/Rows/Row(Clone)#2/Available/Upgrade");
		Do("click UIRoot/PowerUpStore(Clone)/Close");
		// Level 2: stay alive, so the lights on the way don't end the run.
		EngineHost.Click(Find("UIRoot/MainMenu(Clone)/Play"));
		LevelController.currentLevel = 2;
		Do("wait 0.5");
		// The first pickup under Level/PowerUps is made a jet pack and moved onto the player, so
		// the next tenth of a second collects it.
		PowerUpCollection pickup = Find("Level/PowerUps").transform.GetChild(0).GetComponent<PowerUpCollection>();
		pickup.powerType = PowerUpTypes.JetPack;
		pickup.transform.position = P.transform.position;
		// Safe from the spikes and guards on the long way.
		P.MakeInvisibleForTime(60);
		Do("wait 0.1");
		Assert.False(pickup.gameObject.activeSelf);
		// No other pickups on the way.
		Find("Level/PowerUps").SetActive(false);
		// It flies while the touch is held.
		float y = P.transform.position.y;
		// "tap 1" holds the touch for one second, lifting the player more than 8 units.
		Do("tap 1");
		Assert.True(P.transform.position.y > y + 8);
		Do("wait 4");
		// This second jet pack is collected about 5 s into the first one's 6 s.
		GameObject again = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Prefabs/Level/JetPack"));
		again.transform.position = P.transform.position;
		// 4.5 s later, about 9.6 s after the first pickup, the jet pack is still on, so the repeat
		// restarted the 6 s. About 1.5 of the 6 s remain, a fill near 0.25.
		Do("wait 4.5");
		Transform bars = Find(Hud + "PowerUpBars").transform;
		Assert.True(P.JetPack.activeSelf);
		// The jump force is 0 while flying.
		Assert.Equal(0, P.jumpForce);
		Assert.Equal(1, bars.childCount);
		Assert.InRange(bars.GetChild(0).GetComponent<PowerUpBarUI>().bar.fillAmount, 0.1f, 0.4f);
		// 1.7 more seconds pass the 6 s, so the jet pack, its bar and the zero jump force all end.
		Do("wait 1.7");
		Assert.False(P.JetPack.activeSelf);
		Assert.Equal(500, P.jumpForce);
		Assert.Equal(0, bars.childCount);
		// A tap jumps again.
		y = P.transform.position.y;
		Do("tap");
		Do("wait 0.2");
		Assert.True(P.transform.position.y > y + 1);
	}

	[Fact]
	public void DeathOffersAReviveWhoseTimeoutFailsTheLevel()
	{
		Play(1);
		Do("tap");
		Do("wait 0.5");
		Fall();
		Assert.Equal(PlayerStates.Die, P.playerState);
		Assert.NotNull(Find("UIRoot/Revive(Clone)"));
		// The offer lasts about five seconds, and the HUD goes with it.
		Do("wait 5.2");
		Assert.Null(Find("UIRoot/Revive(Clone)"));
		Assert.Null(Find("UIRoot/Hud(Clone)"));
		Do("wait 1.1");
		Assert.False(LC.isLevelCleared);
		Assert.Equal("Retry", Label("Score(Clone)/0/Label"));
		Assert.Equal("0", Label("Score(Clone)/Reward"));
		// A failed level 1 unlocks nothing, so the saved level stays at its default of 1.
		Assert.Equal(1, AppPrefs.GetInt("Level", 1));
	}

	[Fact]
	public void PauseFreezesTheRunThenResumesOrLeavesForTheMenu()
	{
		Play(1);
		Do("tap");
		Do("wait 0.5");
		Do("click " + Hud + "Pause");
		// Pausing sets timeScale to 0, so the player does not move during the second of waiting
		// below.
		Assert.Equal(0, Time.timeScale);
		Assert.Equal(GameState.States.Pause, GameState.state);
		Assert.Null(Find(Hud + "Pause"));
		float x = P.transform.position.x;
		Do("wait 1");
		Assert.Equal(x, P.transform.position.x);
		// Child 0 of the pause panel resumes, and child 1, used below, leaves for the menu.
		Do("click UIRoot/Pause(Clone)/0");
		Assert.Equal(1, Time.timeScale);
		Assert.Equal(GameState.States.Play, GameState.state);
		Assert.NotNull(Find(Hud + "Pause"));
		Do("wait 0.5");
		// Half a second of running covers more than 2 units.
		Assert.True(P.transform.position.x > x + 2);
		Do("click " + Hud + "Pause");
		Do("click UIRoot/Pause(Clone)/1");
		// Seven seconds cover the menu's splash, as in StartMenu.
		Do("wait 7");
		Assert.NotNull(Find("UIRoot/MainMenu(Clone)"));
		Assert.Null(Find("UIRoot/Hud(Clone)"));
	}

	[Theory]
	[InlineData(2, "Time Left", 30)]
	[InlineData(3, "Enemy Killed", 1)]
	[InlineData(4, "Enemy Avoided", 3)]
	[InlineData(5, "Score", 200)]
	[InlineData(8, "Enemy Killed", 3)]
	public void EachGoalKindClearsTheLevelOnlyAtItsTarget(int level, string goal, int target)
	{
		Play(level);
		Calm();
		// The score is the distance run, so x is where it would be 0, and x + n gives a score of
		// n.
		float x = P.transform.position.x - LC.Score;
		// Each goal is tried one short of its target, where the level must not clear, then at the
		// target.
		for (int n = target - 1; n <= target; n++) {
			switch (goal) {
			case "Enemy Killed": LC.EnemyKilled = n; break;
			case "Enemy Avoided": LC.EnemyAvoided = n; break;
			// Out of reach of anything on the ground.
			case "Score": P.transform.position = new Vector3(x + n, 4, 0); break;
			// With Play's 0.5 s and the 0.1 s below, 28 s leaves 1 on the 30 s clock. 1.5 s more
			// run it out.
			case "Time Left": Do(n < target ? "wait 28" : "wait 1.5"); break;
			}
			Do("wait 0.1");
			Assert.Equal(n == target, LC.isLevelCleared);
			// A time goal shows the 1 second left rather than n.
			if (n < target)
				Assert.Equal(new[] { goal, goal == "Time Left" ? "1" : "" + n }, Panels()[0..2]);
		}
		// Clearing saves the next level as unlocked.
		Assert.Equal(level + 1, AppPrefs.GetInt("Level", 1));
		Do("wait 1.5");
		Assert.Equal("Next", Label("Score(Clone)/0/Label"));
	}

	[Fact]
	public void RevivePriceIs50ThenTriplesAndTooFewLightsOpenTheStore()
	{
		// The price is static, so the base price is set before the run.
		ReviveUI.lightsForRevive = 50;
		Play(1);
		Do("tap");
		Do("wait 0.5");
		Fall();
		Assert.Equal("50", Label("Revive(Clone)/Revive/Cost"));
		int lights = Global.lightCount;
		Do("click UIRoot/Revive(Clone)/Revive");
		Assert.Equal(lights - 50, Global.lightCount);
		Do("wait 1.5");
		Assert.NotEqual(PlayerStates.Die, P.playerState);
		Assert.Equal(GameState.States.Play, GameState.state);
		Assert.NotNull(Find(Hud + "Pause"));
		Fall();
		// One paid revive triples the price: 50 × 3 = 150.
		Assert.Equal("150", Label("Revive(Clone)/Revive/Cost"));
		lights = Global.lightCount;
		Do("click UIRoot/Revive(Clone)/Revive");
		// Too few lights: the click charges nothing and opens the purchase store, closed through
		// its child 0.
		Assert.Equal(lights, Global.lightCount);
		Do("click UIRoot/InAppPurchase(Clone)/0");
		// An ad revives too and leaves the price.
		Do("click UIRoot/Revive(Clone)/Video");
		Do("wait 1.5");
		Assert.NotEqual(PlayerStates.Die, P.playerState);
		Fall();
		Assert.Equal("150", Label("Revive(Clone)/Revive/Cost"));
		// The score screen of the failed run sets it back.
		Do("wait 6.5");
		Assert.NotNull(Find("UIRoot/Score(Clone)"));
		Assert.Equal(50, ReviveUI.lightsForRevive);
	}

	[Fact]
	public void ATimeLimitFailsTheLevelWhenItRunsOut()
	{
		Play(6);
		Calm();
		LC.LightsCollected = 19;
		// With Play's 0.5 s this leaves 1 on the clock, and two more seconds run it out with the
		// goal unmet.
		Do("wait 58");
		Assert.Equal(new[] { "Lights Collected", "19", "Time Left", "1" }, Panels());
		Do("wait 2");
		Assert.False(LC.isLevelCleared);
		Assert.Null(Find("UIRoot/Hud(Clone)"));
		Do("wait 1");
		Assert.Equal("Retry", Label("Score(Clone)/0/Label"));
		Assert.Equal(1, AppPrefs.GetInt("Level", 1));
	}

	[Fact]
	public void DoingWhatTheLevelForbidsRestartsItsGoal()
	{
		// Level 13: stay alive for 60 seconds without collecting lights.
		Play(13);
		Calm();
		Do("wait 10");
		// Ten seconds in, the 60 s clock reads 49.
		Assert.Equal("49", Panels()[1]);
		LC.LightsCollected = 1;
		// Collecting a light zeroes the count and sets the clock back to 59.
		Do("wait 0.1");
		Assert.Equal(0, LC.LightsCollected);
		Assert.Equal("59", Panels()[1]);
		Assert.False(LC.isLevelCleared);
	}
}
