/*
 * Drives the menu's screens through the GameTest helpers. Each test loads the Menu scene, clicks
 * UI objects by their scene path under UIRoot, and waits simulated time with Do. It then checks
 * labels, sprites and the shared static state in Global, AppPrefs, PlayerPrefs and
 * EncryptedPlayerPref. The private helpers at the end build every path from the UIRoot prefix: a
 * screen counts as shown when its object can be found, and a click passes only when Do answers
 * with an empty string. The tests rely on the state StartMenu leaves, such as 100 lights and the
 * Sword character, and several write that state directly before clicking.
 */
using System;
using System.Reflection;
using Facebook.Unity;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The menu's screens: border, daily bonus, characters, power-ups, purchases, free lights, credits, levels.</summary>
public class ScreenTests : GameTest
{
	/// <summary>
	/// Prefix that every helper puts in front of its path, so callers pass paths such as
	/// MainMenu(Clone)/Play.
	/// </summary>
	const string UI = "UIRoot/";

	[Fact]
	public void BorderCountsTheLightsAndTheCoinMeterFillsInARun()
	{
		StartMenu();
		Do("wait 2");
		Assert.Equal("100", Label("LightPanel/Light"));
		Assert.False(Shown("LightPanel/Multiplier"));
		// The tutorial flag is set before Play, so the click starts an ordinary run.
		PlayerPrefs.SetInt("FTUE_COMPLETE", 1);
		Click("MainMenu(Clone)/Play");
		// Steps up to 900 frames until the run gives the coin meter a nonzero limit; the bound
		// makes a stalled run fail the assert below instead of looping forever.
		for (int i = 0; i < 900 && Global.coinLimit == 0; i++)
			EngineHost.Frame();
		Assert.True(Global.coinLimit > 0);
		// The meter fills as coinLimit over 50, so a limit of 25 gives 0.5.
		Assert.Equal(Global.coinLimit / 50f, Get<Image>("UIRoot/LightPanel/Multiplier/Meter").fillAmount);
		// The light label can lag behind Global.lightCount, so frames are stepped, at most 150,
		// until the text matches.
		for (int i = 0; i < 150 && Label("LightPanel/Light") != "" + Global.lightCount; i++)
			EngineHost.Frame();
		Assert.Equal("" + Global.lightCount, Label("LightPanel/Light"));
	}

	[Fact]
	public void CoinMeterAtItsLimitOffersTheNextMultiplierForAnAd()
	{
		StartMenu();
		BorderUI border = BorderUI.instance;
		// updateCoinMeter is called directly with chosen limits instead of playing; 25 of 50 gives
		// a half-full meter and no offer.
		Global.coinLimit = 25;
		border.updateCoinMeter();
		Assert.Equal(0.5f, border.coinMeter.fillAmount);
		Assert.False(Shown("Popup(Clone)"));
		// At 50 the meter is full, so an offer popup opens and the game pauses with timeScale 0.
		Global.coinLimit = 50;
		border.updateCoinMeter();
		Assert.Contains("multiplier to 2x", Label("Popup(Clone)/Message"));
		Assert.Equal(0f, Time.timeScale);
		// Button 0 declines: time resumes, the limit is reset to 0 and the multiplier level is 1
		// afterwards.
		Click("Popup(Clone)/Buttons/0");
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal(0, Global.coinLimit);
		Assert.Equal(1, Global.multiplierLevel);
		// A limit over 50 also brings the offer; button 1 accepts, which raises the level to 2,
		// swaps the sprite to x2, empties the meter and resumes time.
		Global.coinLimit = 60;
		border.updateCoinMeter();
		Click("Popup(Clone)/Buttons/1");
		Assert.Equal(2, Global.multiplierLevel);
		Assert.Equal("x2", border.multiplier.sprite.name);
		Assert.Equal(0f, border.coinMeter.fillAmount);
		Assert.Equal(1f, Time.timeScale);
		// With level 3 forced, the offer names 4x; accepting shows the x4 sprite and
		// GetCurrentMultiplier returns 4.
		Global.multiplierLevel = 3;
		Global.coinLimit = 200;
		border.updateCoinMeter();
		Assert.Contains("multiplier to 4x", Label("Popup(Clone)/Message"));
		Click("Popup(Clone)/Buttons/1");
		Assert.Equal("x4", border.multiplier.sprite.name);
		Assert.Equal(4, Global.GetCurrentMultiplier());
		// At 4x a limit of 999 fills the meter to 1, because Image.fillAmount is clamped to 0..1,
		// and no popup opens.
		Global.coinLimit = 999;
		border.updateCoinMeter();
		Assert.Equal(1f, border.coinMeter.fillAmount);
		Assert.False(Shown("Popup(Clone)"));
	}

	[Fact]
	public void DailyBonusWheelSpinsToAPrizeThatCollectAdds()
	{
		// Passing null stores no last-bonus time and no returning-player flag, so the daily bonus
		// screen opens in place of the main menu.
		StartMenuAt(null);
		Assert.False(Shown("MainMenu(Clone)"));
		// The 50 tile adds 50 to the starting 100; once it is collected, a second click is refused
		// with a "not clickable" answer.
		Click("DailyBonus(Clone)/50");
		Assert.Equal(150, Global.lightCount);
		Assert.Equal("Collected", Label("DailyBonus(Clone)/50/Label"));
		Assert.StartsWith("not clickable", Do("click UIRoot/DailyBonus(Clone)/50"));
		// Spin hides itself while the wheel turns, and the 11 s wait lets the wheel stop before
		// Collect is pressed.
		Click("DailyBonus(Clone)/Spin");
		Assert.False(Shown("DailyBonus(Clone)/Spin"));
		Do("wait 11");
		Click("DailyBonus(Clone)/Collect");
		// The prize is the gain over the 150 held before spinning and must be one of these six
		// amounts; the new total is also in the encrypted save, and FTP now reads OldUser.
		Assert.Contains(Global.lightCount - 150, new[] { 10, 20, 30, 50, 75, 100 });
		Assert.Equal(Global.lightCount, EncryptedPlayerPref.GetInt("Lights", 0));
		Assert.Equal("OldUser", PlayerPrefs.GetString("FTP", ""));
		Assert.True(Shown("MainMenu(Clone)"));
		Assert.False(Shown("DailyBonus(Clone)"));
	}

	[Theory]
	[InlineData(25.0, true)]
	[InlineData(23.0, false)]
	public void DailyBonusComesADayAfterTheLastOne(double? hoursSinceBonus, bool bonus)
	{
		// 25 hours is more than a day, so the bonus screen shows; 23 hours is less, so the main
		// menu shows instead.
		StartMenuAt(hoursSinceBonus);
		Assert.Equal(bonus, Shown("DailyBonus(Clone)"));
		Assert.Equal(!bonus, Shown("MainMenu(Clone)"));
		// Only when a bonus was given is LDD moved to the current server time.
		if (hoursSinceBonus == 25)
			Assert.Equal(ServerTime.serverTime.ToString(), AppPrefs.GetString("LDD", ""));
		// IsBonus reports false afterwards in both cases.
		Assert.False(DailyBonusUI.IsBonus());
	}

	[Fact]
	public void CharacterSelectionBrowsesAndBuysACharacterThenReturnsToTheMenu()
	{
		OpenFromMenu("CharacterSelection");
		const string C = "CharacterSelection(Clone)/";
		// Character 0 is LION BOY and already chosen, so button 1 reads Selected and the Left
		// arrow is hidden on the first character.
		Assert.Equal("LION BOY", Label(C + "Title"));
		Assert.Equal("Selected", Label(C + "1/Label"));
		Assert.False(Shown(C + "Left"));
		// Four steps right reach the last character, where Right hides; three steps back land on
		// index 1.
		for (int i = 0; i < 4; i++)
			Click(C + "Right");
		Assert.Equal("UNICORN BIG GIRL", Label(C + "Title"));
		Assert.False(Shown(C + "Right"));
		for (int i = 0; i < 3; i++)
			Click(C + "Left");
		Assert.Equal("UNICORN GIRL", Label(C + "Title"));
		Assert.Equal("Buy", Label(C + "1/Label"));
		// The cost is formatted with group separators. Holding 1500 lights, the buy spends 1000
		// and leaves 500, both in memory and in the encrypted save.
		Assert.Equal(1000.ToString("#,#"), Label(C + "Cost/Value"));
		Global.lightCount = 1500;
		Click(C + "1");
		Assert.Equal(500, Global.lightCount);
		Assert.Equal(500, EncryptedPlayerPref.GetInt("Lights", 0));
		// Buying also selects the character: CI holds index 1, CP1 marks it owned, the screen
		// closes, and after 0.1 s the menu icon shows its sprite.
		Assert.Equal("Sword2", Global.currentCharacter);
		Assert.Equal(1, AppPrefs.GetInt("CI", 0));
		Assert.Equal(1, AppPrefs.GetInt("CP1", 0));
		Assert.False(Shown(C));
		Do("wait 0.1");
		Assert.Equal("Sword2", Get<Image>(UI + "MainMenu(Clone)/Character/Icon").sprite.name);
	}

	[Fact]
	public void CharacterWithoutEnoughLightsShowsAPopupAndStaysUnowned()
	{
		OpenFromMenu("CharacterSelection");
		Click("CharacterSelection(Clone)/Right");
		// The character one step right is the one that costs 1000, more than the 100 lights held,
		// so a popup reports it and ownership, lights and choice stay as they were.
		Click("CharacterSelection(Clone)/1");
		Assert.Equal("Not enough lights.", Label("Popup(Clone)/Message"));
		Assert.Equal(100, Global.lightCount);
		Assert.Equal(0, Global.purchasedCharacters[1]);
		Assert.Equal("Sword", Global.currentCharacter);
		Assert.True(Shown("CharacterSelection(Clone)"));
		Assert.False(Shown("MainMenu(Clone)"));
		// Button 0 leaves the screen, and the menu is back after 0.1 s.
		Click("CharacterSelection(Clone)/0");
		Do("wait 0.1");
		Assert.True(Shown("MainMenu(Clone)"));
	}

	[Fact]
	public void PowerUpStoreUpgradeSpendsTheCostAndRaisesTheLevel()
	{
		// The menu's Character button opens the power-up store.
		OpenFromMenu("Character");
		Do("wait 0.1");
		// There are five rows: the last is marked coming soon and row 3 is the coin multiplier.
		// Row 0 starts at level 1 of 5, and its first upgrade costs 100.
		Assert.Equal(5, Find(UI + "PowerUpStore(Clone)/Rows").transform.childCount);
		Assert.True(Row(4).Find("ComingSoon").gameObject.activeSelf);
		Assert.Equal("COIN MULTIPLIER", Row(3).Find("Available/Name").GetComponent<Text>().text);
		Text level = Row(0).Find("Available/Level").GetComponent<Text>();
		Assert.Equal("1", level.text);
		Assert.Equal("5", Row(0).Find("Available/Max").GetComponent<Text>().text);
		Assert.Equal("100", Row(0).Find("Available/Upgrade/Cost").GetComponent<Text>().text);
		// The 100 starting lights pay exactly the 100 cost, leaving 0. The row then shows level 2
		// and a next cost of 250, and PU_Magnet stores 1.
		Upgrade(0);
		Assert.Equal(0, Global.lightCount);
		Assert.Equal("2", level.text);
		Assert.Equal("250", Row(0).Find("Available/Upgrade/Cost").GetComponent<Text>().text);
		Assert.Equal(1, AppPrefs.GetInt("PU_Magnet", 0));
		Click("PowerUpStore(Clone)/Close");
		Assert.True(Shown("MainMenu(Clone)"));
	}

	[Fact]
	public void PowerUpUpgradesUntilItsMaximumAndTooFewLightsOpenThePurchases()
	{
		OpenFromMenu("Character");
		Global.lightCount = 2000;
		// The fifth click comes at level 5, when the upgrade button is already hidden, so only
		// four costs are taken and 2000 - 1850 leaves 150.
		for (int i = 0; i < 5; i++)
			Upgrade(0);
		Assert.Equal(2000 - 100 - 250 - 500 - 1000, Global.lightCount);
		Assert.Equal("5", Row(0).Find("Available/Level").GetComponent<Text>().text);
		// At the maximum, Upgrade hides, MaxLevel shows and the bar is full.
		Assert.False(Row(0).Find("Available/Upgrade").gameObject.activeSelf);
		Assert.True(Row(0).Find("Available/MaxLevel").gameObject.activeSelf);
		Assert.Equal(1f, Row(0).Find("Available/Bar").GetComponent<Image>().fillAmount);
		// Row 1's upgrade brings the 150 left down to 0 without opening the purchase screen. Row 2
		// then finds no lights, stays at level 1 and opens the purchase screen instead.
		Upgrade(1);
		Assert.Equal(0, Global.lightCount);
		Assert.False(Shown("InAppPurchase(Clone)"));
		Upgrade(2);
		Assert.Equal(0, Global.lightCount);
		Assert.Equal("1", Row(2).Find("Available/Level").GetComponent<Text>().text);
		Assert.True(Shown("InAppPurchase(Clone)"));
		// PU_Magnet counts the four upgrades that row 0 took.
		Assert.Equal(4, AppPrefs.GetInt("PU_Magnet", 0));
	}

	[Fact]
	public void PurchasesListThePacksAndAnUnpaidBuyAddsNoLights()
	{
		OpenFromMenu("Store");
		Do("wait 0.1");
		// Pack 2 is labelled 10,000 coins at $4.99; while the store answers unpaid, clicking it
		// leaves the 100 lights as they are.
		Assert.Equal("10,000 coins", Label("InAppPurchase(Clone)/2/Title"));
		Assert.Equal("price: $4.99", Label("InAppPurchase(Clone)/2/Price"));
		Click("InAppPurchase(Clone)/2");
		Assert.Equal(100, Global.lightCount);
		// Button 0 closes the purchase screen back to the menu.
		Click("InAppPurchase(Clone)/0");
		Assert.False(Shown("InAppPurchase(Clone)"));
		Assert.True(Shown("MainMenu(Clone)"));
	}

	[Fact]
	public void PaidPurchasesAddTheirPacksLights()
	{
		OpenFromMenu("Store");
		// The store answers paid only inside this try; finally turns it back, so later tests again
		// see unpaid purchases even if an assert fails.
		Purchasing.Store.SetAnswerPaid(true);
		try {
			// Packs 1, 2 and 3 add 1,000, 10,000 and 50,000, taking 100 to 1100, then 11100, then
			// 61100, and the last total is saved encrypted.
			Click("InAppPurchase(Clone)/1");
			Assert.Equal(1100, Global.lightCount);
			Click("InAppPurchase(Clone)/2");
			Assert.Equal(11100, Global.lightCount);
			Click("InAppPurchase(Clone)/3");
			Assert.Equal(61100, Global.lightCount);
			Assert.Equal(61100, EncryptedPlayerPref.GetInt("Lights", 0));
		} finally {
			Purchasing.Store.SetAnswerPaid(false);
		}
	}

	[Fact]
	public void FreeLightsPayForAWatchedVideoAndCloseBackToTheMenu()
	{
		// Button 2 of the free-lights screen plays a video, and button 0 closes the screen.
		OpenFromMenu("FreeLights");
		// The ad's own reward of 50 comes through Global's onVideoFinish, beside the screen's.
		Click("FreeLight(Clone)/2");
		Assert.Equal(100 + GameConstants.rewardForAd + 50, Global.lightCount);
		Click("FreeLight(Clone)/0");
		Assert.True(Shown("MainMenu(Clone)"));
	}

	[Fact]
	public void InviteIsWorthTwentyLightsOncePerFriend()
	{
		OpenFromMenu("FreeLights");
		// A queued login answer lets the first click sign in when there is no session; that click
		// pays nothing.
		if (!FB.IsLoggedIn)
			FB.NextLoginResult = "{\"access_token\":\"t\"}";
		Click("FreeLight(Clone)/1");
		Assert.Equal(100, Global.lightCount);
		// Each queued app-request answer lists the invited ids. The first names 11 and pays 20;
		// the second names 11, 13 and 14 but pays only for the two new ids, 40, giving 160.
		FB.NextAppRequestResult = "{\"request\":\"1\",\"to\":\"11\"}";
		Click("FreeLight(Clone)/1");
		Assert.Equal(120, Global.lightCount);
		FB.NextAppRequestResult = "{\"request\":\"2\",\"to\":\"11,13,14\"}";
		Click("FreeLight(Clone)/1");
		Assert.Equal(160, Global.lightCount);
		Assert.Equal(160, EncryptedPlayerPref.GetInt("Lights", 0));
		// fblist keeps every id invited so far; spaces are stripped, so the check does not depend
		// on how the JSON writer spaces it.
		Assert.Equal("[\"11\",\"13\",\"14\"]", AppPrefs.GetString("fblist", "").Replace(" ", ""));
	}

	[Fact]
	public void CreditsShowEachStatisticAndCloseBackToTheMenu()
	{
		StartMenu();
		// A RunEnded event with value 3 appears as Total Runs : 3 in the last of the seven rows,
		// while row 0 counts watched ads.
		StatsManager.I.AddEvent(StatEventType.RunEnded, 3);
		Click("MainMenu(Clone)/Credits");
		Do("wait 0.1");
		Transform items = Find(UI + "Credits(Clone)/Items").transform;
		Assert.Equal(7, items.childCount);
		Assert.Equal("Total Ads Watched : 0", items.GetChild(0).GetComponent<Text>().text);
		Assert.Equal("Total Runs : 3", items.GetChild(6).GetComponent<Text>().text);
		Click("Credits(Clone)/Close");
		Assert.True(Shown("MainMenu(Clone)"));
	}

	[Fact]
	public void LevelSelectionPagesItsTilesAndATileStartsItsLevel()
	{
		OpenFromMenu("LevelSelection");
		// Button 0 closes the level screen straight back to the menu.
		Click("LevelSelection(Clone)/0");
		Assert.True(Shown("MainMenu(Clone)"));
		// Page 1 holds 15 tiles, so with level 17 reached the screen opens on page 2, which holds
		// tiles 16 to 18: 16 played, 17 current, and 18 locked with no title and no click.
		AppPrefs.SetInt("Level", 17);
		Click("MainMenu(Clone)/LevelSelection");
		const string L = "LevelSelection(Clone)/";
		Assert.False(Shown(L + "Pages/1"));
		Assert.Equal(3, Find(UI + L + "Pages/2").transform.childCount);
		Assert.Equal("played", Get<Image>(UI + L + "Pages/2/16").sprite.name);
		Assert.Equal("current", Get<Image>(UI + L + "Pages/2/17").sprite.name);
		Assert.Equal("locked", Get<Image>(UI + L + "Pages/2/18").sprite.name);
		Assert.False(Shown(L + "Pages/2/18/Title"));
		Assert.StartsWith("not clickable", Do("click " + UI + L + "Pages/2/18"));
		// Right is refused on the last page and Left on the first; Left moves from page 2 to page
		// 1.
		Assert.StartsWith("not clickable", Do("click " + UI + L + "Right"));
		Click(L + "Left");
		Assert.False(Shown(L + "Pages/2"));
		Assert.Equal(15, Find(UI + L + "Pages/1").transform.childCount);
		Assert.StartsWith("not clickable", Do("click " + UI + L + "Left"));
		// Tile 3 starts level 3, and after 0.5 s the HUD message names it.
		Click(L + "Pages/1/3");
		Do("wait 0.5");
		Assert.Equal(3, LevelController.currentLevel);
		Assert.Contains("Level 3", Label("Hud(Clone)/Message"));
	}

	/// <summary>
	/// Reads the Text component at a path relative to UIRoot.
	/// </summary>
	static string Label(string path)
	{
		return Get<Text>(UI + path).text;
	}

	static bool Shown(string path)
	{
		return Find(UI + path) != null;
	}

	/// <summary>
	/// Do answers an empty string when the click lands, so any other answer, such as "not
	/// clickable", fails the test here.
	/// </summary>
	static void Click(string path)
	{
		Assert.Equal("", Do("click " + UI + path));
	}

	static void OpenFromMenu(string button)
	{
		StartMenu();
		Click("MainMenu(Clone)/" + button);
	}

	static Transform Row(int i)
	{
		return Find(UI + "PowerUpStore(Clone)/Rows").transform.GetChild(i);
	}

	/// <summary>
	/// Clicks the row's upgrade button through EngineHost and steps one frame before the caller
	/// reads the row.
	/// </summary>
	static void Upgrade(int row)
	{
		EngineHost.Click(Row(row).Find("Available/Upgrade").gameObject);
		EngineHost.Frame();
	}

	/// <summary>Loads the Menu scene with a server time (and a last bonus that many hours before it, if given).</summary>
	static void StartMenuAt(double? hoursSinceBonus)
	{
		// bonusDelivered is a private static field, so it survives scene loads; reflection resets
		// it, or a bonus given in an earlier test would keep this one from opening.
		typeof(DailyBonusUI).GetField("bonusDelivered", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
		Application.LoadLevel("Menu");
		EngineHost.Frame();
		// The server time is set after the scene's first frame, and a last bonus that many hours
		// earlier is stored with FTP marking a returning player.
		ServerTime.serverTime = new DateTime(2024, 5, 10, 12, 0, 0);
		ServerTime.hasTime = true;
		if (hoursSinceBonus.HasValue) {
			PlayerPrefs.SetString("FTP", "OldUser");
			AppPrefs.SetString("LDD", ServerTime.serverTime.AddHours(-hoursSinceBonus.Value).ToString());
		}
		// The 7 s wait lets the scene reach the screen the tests check.
		Do("wait 7");
	}
}
