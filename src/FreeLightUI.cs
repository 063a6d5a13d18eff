/*
 * Screen offering free lights. Buttons named by index either return to the main menu, send
 * Facebook invites, or play a rewarded video. Invites exclude friends already stored in the fblist
 * pref; OnFBResult adds newly invited ids to that list and pays 20 lights per new id. The video
 * path saves Time.timeScale and restores it on finish, close, failure, or from the unavailable
 * popup.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using Facebook.Unity;
using admob;

public class FreeLightUI : MonoBehaviour {
	public static FreeLightUI instance;

	void Start ()
	{
		
	}

	void OnDestroy ()
	{
		instance = null;
	}

	public static FreeLightUI CreateUI ()
	{
		if (instance == null) {
			GameObject childObject = Instantiate (Resources.Load ("Prefabs/UI/FreeLight")) as GameObject;
			GameObject rootObject = GameObject.Find ("UIRoot");
			childObject.transform.SetParent (rootObject.transform, false);
			childObject.transform.localScale = Vector3.one;
			instance = childObject.GetComponent<FreeLightUI> ();
		}
		return instance;
	}

	public void OnButtonPressed (GameObject sender)
	{
		AudioController.ButtonSound ();
		int btnIndex = int.Parse (sender.name);
		switch (btnIndex) {
		case 0:
			MainMenu.CreateUI ();
			Destroy (this.gameObject);
			break;
		case 1:
			if (FB.IsLoggedIn) {
				InviteFriends ();
			} else {
				List<string> perms = new List<string> ();
				perms.Add ("email,user_friends");
				// When not logged in, the invite only follows a login result with no error, no
				// cancel and a non-empty raw result.
				FB.LogInWithReadPermissions (perms, delegate(ILoginResult result) {
					if (result != null && string.IsNullOrEmpty (result.Error) && !result.Cancelled && !String.IsNullOrEmpty (result.RawResult)) {
						InviteFriends ();
					}
				});
			}
			break;
		case 2:
			// timeScale is captured by the closures below, so each exit path puts back the value
			// from before the ad.
			float timeScale = Time.timeScale;
			if (Admob.Instance ().isRewardedVideoReady ()) {
				// Only a finished video pays GameConstants.rewardForAd lights; closing just
				// restores the time scale.
				MineTo.DAdController.onVideoAdFinish = delegate() {
						Time.timeScale = timeScale;
						Global.lightCount += GameConstants.rewardForAd;
						Global.SaveLights ();
				};

				MineTo.DAdController.onVideoAdClosed = delegate() {
					Time.timeScale = timeScale;
				};

				bool isVideoSuccess = GoogleMobileAdsDemoScript.instance.ShowInterstitial (true);
				if (!isVideoSuccess) {
					Time.timeScale = timeScale;
				}
			} else {
				PopupUI.CreateUI ("Video Ads not available at the moment.", new[] {new ButtonStat ("CLOSE", delegate() {
						Time.timeScale = timeScale;						
					})}, false);
			}

			break;
		}

	}

	
	private void InviteFriends() {

		// Ids already invited are passed as the request's exclude list, with at most 100
		// recipients.
		string fbPlayedList = AppPrefs.GetString("fblist", string.Empty);
		List<object> listFriends = new List<object>(0);
		if (!string.IsNullOrEmpty(fbPlayedList)) {
			listFriends = MiniJsonExtensions.arrayListFromJson(fbPlayedList);
		}
		List<string> finalList = new List<string>(0);
		for (int i=0;i<listFriends.Count;i++) {
			finalList.Add(listFriends[i].ToString());
		}

		
		FB.AppRequest(
			"Play \"Alpha RUn\" with me.",
			null,
			null,
			finalList.ToArray(),
			100,
			string.Empty,
			string.Empty,
			OnFBResult
			);
	}
	
	void OnFBResult (IAppRequestResult result) {

		if (result != null && string.IsNullOrEmpty(result.Error) && !result.Cancelled && !String.IsNullOrEmpty(result.RawResult)) {

			Dictionary<string, object> resultDict = MiniJsonExtensions.DictionaryFromJson (result.RawResult);
			if (resultDict != null) {
				object toHolder;
				// For example, to = a,b,c with b already stored adds a and c, saves the list and
				// grants 40 lights.
				if (result.ResultDictionary.TryGetValue ("to", out toHolder)) {
					string[] ul = ((string)toHolder).Split (',');

					string fbPlayedList = AppPrefs.GetString("fblist", string.Empty);
					List<object> listFriends = new List<object>(0);
					if (!string.IsNullOrEmpty(fbPlayedList)) {
						listFriends = MiniJsonExtensions.arrayListFromJson(fbPlayedList);
					}

					int newlyPlayed = 0;
					for (int i = 0; i < ul.Length; i++) {
						// The Contains check stops the same id from being paid for twice.
						if (!listFriends.Contains (ul [i])) {
							newlyPlayed++;
							listFriends.Add(ul [i]);
						}
					}
					AppPrefs.SetString ("fblist", MiniJsonExtensions.toJson (listFriends));

					Global.lightCount += (20 * newlyPlayed);
					Global.SetLights (Global.lightCount);
				}
			}
		}
	}
}
