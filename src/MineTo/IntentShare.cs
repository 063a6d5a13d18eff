using MineTo;
using UnityEngine;
using UnityEngine.UI;

namespace MineTo {
public class IntentShare : MonoBehaviour {

	public static void Share() {

		#if !UNITY_EDITOR
			string s=GameConstants.gameName;
			string text=string.Empty;

		
			text="Try #" + s + "\nhttps://play.google.com/store/apps/details?id=com.mineto.DontFear";
			
			var intentObject = new AndroidJavaClass("android.content.Intent");
			var intent = new AndroidJavaObject("android.content.Intent");
			intent.Call<AndroidJavaObject>("setAction", intentObject.GetStatic<string>("ACTION_SEND"));
			intent.Call<AndroidJavaObject>("setType", "text/plain");
			intent.Call<AndroidJavaObject>("putExtra", intentObject.GetStatic<string>("EXTRA_SUBJECT"), s);
			intent.Call<AndroidJavaObject>("putExtra", intentObject.GetStatic<string>("EXTRA_TEXT"), text);
			var unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			var currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
			var chooser = intentObject.CallStatic<AndroidJavaObject>("createChooser", intent, "Share Via");
			currentActivity.Call("startActivity", chooser);
		#endif
	}

}

}
