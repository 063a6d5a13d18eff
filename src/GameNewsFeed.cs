/*
 * Downloads a remote text document once when the scene starts and parses the JSON in it into three
 * static values: a forced flag, a message and a link. It can also parse an optional news item. The
 * coroutine fills these statics, and a later ShowFeed call reads them once to build a popup. If
 * nothing was parsed, or the download failed, ShowFeed does nothing. VersionCompare decides
 * whether the remote "game" entry counts as an update. IsPackageInstalled hides a news item whose
 * package is already on the device.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GameNewsFeed : MonoBehaviour {

	private string url = "https://docs.google.com/document/export?format=txt&id=YOUR_DOCUMENT_ID&token=YOUR_DOCUMENT_TOKEN";
 	/// <summary>
 	/// These statics are shared between ParseData and ShowFeed. They keep their values across scene
 	/// loads until ShowFeed consumes them.
 	/// </summary>
 	static bool isNewsAvailable;
	static bool isForced;
	static string GAME_CURRENT_VERSION = "1.0.01";
	static string message = string.Empty;
	static string link = string.Empty;

	void Start() {
		StartCoroutine(CheckNews());
	}

	IEnumerator CheckNews() {
		WWW www = new WWW(url);
		yield return www;
		// On a network error only a log line is written, so the flags keep their previous values.
		if(string.IsNullOrEmpty(www.error)){
			ParseData(www.text);
		}else{
			Debug.Log("Error: " + www.error);
		}
    }

	void ParseData(string data){
		Debug.Log("Data: " + data);
		// Any text before the first brace is dropped. If no brace is found, parsing stops and the
		// flags stay unchanged.
		int start = data.IndexOf('{');
		if(start < 0){ return; }
		data = data.Substring(start);
		Dictionary<string, object> obj = MiniJsonExtensions.DictionaryFromJson(data);
		if(obj == null){ return; }

		if(obj.ContainsKey("game")){//Check for game Updates
			Dictionary<string, object> game = (Dictionary<string, object>) obj["game"];
			// The "f" and "v" keys are required. If either is missing, indexing throws and the
			// news block below is never reached.
			isForced = int.Parse(game["f"].ToString()) == 1;
			isNewsAvailable = VersionCompare(game["v"].ToString(), GAME_CURRENT_VERSION);
			message = "Good News\nA new version of game is available on Store.";
			if(game.ContainsKey("m")){ message = game["m"].ToString(); }
			link = GameConstants.PlayStoreUrl;
			if(game.ContainsKey("link")){ link = game["link"].ToString(); }
		}

		// A news item is only considered when no newer version was found. A pending update
		// therefore always wins over news.
		if(!isNewsAvailable && obj.ContainsKey("news")){
			Dictionary<string, object> news = (Dictionary<string, object>) obj["news"];
			isForced = false;
			// The item is shown only when "show" is 1 and the package with the given id is not
			// installed.
			isNewsAvailable = int.Parse(news["show"].ToString()) == 1 && !IsPackageInstalled(news["id"].ToString());
			message = news["m"].ToString();
			link = news["link"].ToString();
		}
	}

	public static bool VersionCompare(string live, string current){
		char[] delimeter = new char[]{'.'};
		string[] curVer = current.Split(delimeter);
		string[] liveVer = live.Split(delimeter);
		int len = curVer.Length;
		len = Mathf.Min(len, liveVer.Length);
		for(int i = 0; i < len; i++){
			if(int.Parse(liveVer[i]) > int.Parse(curVer[i])){
				return true;
			}
			if(int.Parse(liveVer[i]) < int.Parse(curVer[i])){
				return false;
			}
		}
		return false;
	}


	/// <summary>
	/// Calls into the Android package manager through JNI and does a linear scan of every installed
	/// package for an exact name match.
	/// </summary>
	public static bool IsPackageInstalled(string id){
		AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
		AndroidJavaObject pm = currentActivity.Call<AndroidJavaObject>("getPackageManager");
		AndroidJavaObject curpackages = pm.Call<AndroidJavaObject>("getInstalledPackages", 0);
		int count = curpackages.Call<int>("size");
		for(int iterator=0;iterator<count;iterator++){
			AndroidJavaObject item = curpackages.Call<AndroidJavaObject>("get", iterator);
			string packageName = item.Get<string>("packageName");
			if(packageName.CompareTo(id) == 0){
				return true;
			}
		}
		return false;
	}

	public static void ShowFeed(){
		if(!isNewsAvailable) {return;}
		// The flag is cleared first, so each parsed update or news item produces at most one
		// popup.
		isNewsAvailable = false;
		Debug.Log("Forced: " + isForced);
		Debug.Log("Message: " + message);
		Debug.Log("link: " + link);

		ButtonStat[] buttons;
		// A forced update offers only the GO button. Otherwise CLOSE is offered alongside it.
		if(isForced){
			buttons = new ButtonStat[]{
				new ButtonStat("GO", delegate() {
					Application.OpenURL(link);
				}, false, true)
			};
		}else{
			buttons = new ButtonStat[]{
				new ButtonStat("CLOSE"),
				new ButtonStat("GO", delegate() {
					Application.OpenURL(link);
				})
			};
		}
		PopupUI.CreateUI(message, buttons, false);
	}

}
