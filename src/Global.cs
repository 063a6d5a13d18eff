/*
 * Keeps the game-wide state as statics: character tables, owned characters, the light (coin)
 * balance and the coin multiplier level. On start it clears stored prefs when their version
 * differs, then loads saved values and wires the purchase and video-reward callbacks so that both
 * add to lightCount and save it. One second later it starts Facebook and a Google game-services
 * login; a successful login submits the summed level scores to the leaderboard. Update shows a
 * quit confirmation on Escape.
 */
using UnityEngine;
using admob;
using MineTo;
using google.service.game;
using Facebook.Unity;

public class Global : MonoBehaviour {

    /// <summary>
    /// characters and characterTitles are parallel arrays that share the same index.
    /// </summary>
    public static string[] characters = {
		"Sword",
		"Sword2",
        "Sword3",
        "Sword4",
        "Sword5"
	};

	public static string[] characterTitles = {
		"LION BOY",
        "UNICORN GIRL",
        "FIRE GIRL",
        "LION GIRL",
        "UNICORN BIG GIRL"
	};

	public static string currentCharacter = "Sword";
	public static int currentCharacterIndex = 0;
	public static int lightCount = 0;
	/// <summary>
	/// Index 0 starts as owned. The entries from index 1 upward are loaded from the "CP" prefs
	/// keys.
	/// </summary>
	public static int[] purchasedCharacters = {1, 0, 0, 0, 0};

	public static bool isAuthenticated = false;
	public static int multiplierLevel = 1;
	public static int coinLimit;
	public static int currentRunCoinCount=0;

	/// <summary>
	/// multiplierLevel is 1-based, so level 1 reads entry 0.
	/// </summary>
	public static int GetCurrentMultiplier(){
		return PowerUpController.instance.coinMultiplierData[multiplierLevel - 1].multiplier;
	}

	private PopupUI exitPopup;
	public readonly int PREFS_VERSION = 5;
	private static string leaderboardId = GameConstants.leaderboardID;
	int[] iapcoins = {1000, 10000, 50000};
	public static bool internetAvailable = true;

	public static void SetLights(int val){
		EncryptedPlayerPref.SetInt("Lights", val);
		PlayerPrefs.Save();
	}

	public void Start() {
		// Any version mismatch, including a first run with no stored key, wipes both pref stores
		// before anything is loaded.
		if(PlayerPrefs.GetInt("KEY_PREFS_VERSION", 0) != PREFS_VERSION){
			Debug.Log("deleting all local data version " + PREFS_VERSION);
			PlayerPrefs.DeleteAll();
			AppPrefs.DeleteAll();
			PlayerPrefs.SetInt("KEY_PREFS_VERSION", PREFS_VERSION);
			PlayerPrefs.Save();
		}
		InitGameThings();
		Invoke("InitDelayedThings", 1);
	}

	void InitGameThings(){
		Application.targetFrameRate = 30;
		EncryptedPlayerPref.Init();
		StatsManager.I.Init();

		// The purchase index selects from iapcoins. For example, index 1 adds 10000 lights and
		// saves them at once.
		MineTo.Purchaser.instance.onPurchaseComplete = delegate(int index) {
			lightCount += iapcoins[index];
			SaveLights();
		};

		MineTo.DAdController.onVideoFinish = delegate(int amount) {
			lightCount += amount;
			SaveLights();
			
		};

		GameTextStyles.CreateGameStyles();
		// A missing saved value starts the player with 100 lights.
		lightCount = EncryptedPlayerPref.GetInt("Lights", 100);
		for(int i = 1; i < purchasedCharacters.Length; i++){
			purchasedCharacters[i] = AppPrefs.GetInt("CP" + i, 0);
		}
		currentCharacterIndex = AppPrefs.GetInt("CI", 0);
		// A stored "CI" value outside the characters array would throw here.
		currentCharacter = characters[currentCharacterIndex];
		LevelController.LoadLevels();
		// One stored flag sets both music and sound together.
		AudioController.IsMusic = AudioController.IsSound = AppPrefs.GetInt("IsMusic", 1) == 1;

	}

	public static void SaveLights(){
		SetLights(lightCount);
	}

	void OnDestroy(){
		AppPrefs.Flush();
	}

	void OnApplicationPause(){
		StatsManager.I.AddEvent(StatEventType.GameClose, Time.time);
		AppPrefs.Flush();
	}

	void InitDelayedThings(){
		FB.Init(OnFBInit);
		InitGoogleServices();
	}

	void OnFBInit(){
		FB.ActivateApp();
	}

	//======================================Google
	static string[] acheivements = {

	};

	private static void InitGoogleServices(){
		GoogleGame.Instance().login(true, false);
		// 通知事件
		GoogleGame.Instance ().gameEventHandler -= onLoginCallbackEvent;
		GoogleGame.Instance ().gameEventHandler += onLoginCallbackEvent;
	}

	private static void onLoginCallbackEvent(int resultCode, string eventName, string msg) 
	{
		Debug.Log("handler onAdmobEvent---"+eventName+"   "+msg);
		if(eventName == GameEvent.onConnectSuccess) {
			isAuthenticated = true;
			SaveScoreOnLeaderBoard();
		} else {
			isAuthenticated = false;
		}
	}

	public static void SaveScoreOnLeaderBoard(){
		int totalScore = 0;
		// The leaderboard score is the sum of the saved "Score1" through "Score{MaxLevels}"
		// values. It is submitted only while authenticated.
		for(int a = 1; a <= LevelController.MaxLevels; a++){
			totalScore += AppPrefs.GetInt("Score" + a, 0);
		}
		if(isAuthenticated)
			google.service.game.GoogleGame.Instance().submitLeaderboardScore(leaderboardId, totalScore);
	}

	public static void ShowLeaderBoard(int id){
		if(isAuthenticated){
			google.service.game.GoogleGame.Instance().showLeaderboards();
		}else{
			// 发起登录请求
			google.service.game.GoogleGame.Instance().login(true, false);
			// 通知事件
			google.service.game.GoogleGame.Instance().gameEventHandler -= onLoginNewCallbackEvent;
			google.service.game.GoogleGame.Instance().gameEventHandler += onLoginNewCallbackEvent;
		}
	}

	private static void onLoginNewCallbackEvent(int resultCode, string eventName, string msg) 
	{
		// The handler unsubscribes itself, so it runs once per login request. On success it shows
		// the leaderboard, which is now reached through the authenticated branch.
		google.service.game.GoogleGame.Instance().gameEventHandler -= onLoginNewCallbackEvent;
		Debug.Log("handler onAdmobEvent---"+eventName+"   "+msg);
		if(eventName == google.service.game.GameEvent.onConnectSuccess) {
			isAuthenticated = true;
			SaveScoreOnLeaderBoard();
			ShowLeaderBoard(1);
		} else {
			isAuthenticated = false;
		}
	}

	void Update () {
		// The exitPopup check stops a second popup from stacking on the first. The game is paused,
		// and CANCEL restores the time scale saved here.
		if(Input.GetKeyUp(KeyCode.Escape) && exitPopup == null){
			float timeScale = Time.timeScale;
			Time.timeScale = 0;
			exitPopup = PopupUI.CreateUI("Do you want to quit the game?", new ButtonStat[]{
				new ButtonStat("CANCEL", delegate() {
					Time.timeScale = timeScale;
				}),
				new ButtonStat("OK", delegate() {
					Application.Quit();
				})
			}, false);
		}
	}

	public static bool isTargetDeviceIpad()
	{
		// An aspect below 1.4 counts as a tablet. For example, 2048x1536 gives 1.33 and returns
		// true, while 1920x1080 gives 1.78 and returns false.
		float aspectRatio = ((float) Screen.width)/((float)Screen.height);
		if(aspectRatio<1.4f)
		{
			return true;
		}
		return false;
	}
}
