/*
 * Holds the app-wide settings as static fields: store and social page links, the leaderboard and
 * ad unit ids, the game title, and two gameplay numbers, the jetpack tap count and the ad reward.
 */
using UnityEngine;

public sealed class GameConstants {


	public static string bundleID = "com.evroro.endlessrunner";
	/// <summary>
	/// Static initializers run in textual order, so bundleID is already set here; reassigning
	/// bundleID later does not rebuild this link.
	/// </summary>
	public static string PlayStoreUrl = "market://details?id=" + bundleID;
	public static string AppStoreUrl = "https://itunes.apple.com/us/app/example-app/id0000000000?ls=1&mt=8";
	public static string FBUrl = "https://www.facebook.com/ExamplePage-000000000000000/";
	public static string FBPageId = "fb://page/000000000000000";
	public static string leaderboardID = "YOUR_LEADERBOARD_ID";

	//Vungle
	public static string vungleAppId = "YOUR_VUNGLE_APP_ID";

	public static string videoAdUnitId = "YOUR_VIDEO_AD_UNIT_ID";
	public static string interstitialAdUnitId_Android = "YOUR_ANDROID_INTERSTITIAL_AD_UNIT_ID";
	public static string interstitialAdUnitId_IOS = "YOUR_IOS_INTERSTITIAL_AD_UNIT_ID";

	public static string gameName = "Alpha Run";

	public static int maxTapWithJetPack = 4;

	public static int rewardForAd = 20;

}
