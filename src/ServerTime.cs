using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;

/// <summary>
/// Reads the time from the Date header of a server's answer, so the daily bonus does not trust the
/// device clock. Without an answer there is no time.
/// </summary>
public class ServerTime : MonoBehaviour {

	const string url = "https://docs.google.com/document/export?format=txt&id=YOUR_DOCUMENT_ID&token=YOUR_DOCUMENT_TOKEN";

	public static bool hasTime;
	public static DateTime serverTime;

	void Start () {
		hasTime = false;
		StartCoroutine (GetTime ());
	}

	IEnumerator GetTime () {
		WWW www = new WWW (url);
		yield return www;
		if (www.responseHeaders != null) {
			foreach (KeyValuePair<string, string> header in www.responseHeaders) {
				DateTime time;
				if (string.Equals (header.Key, "Date", StringComparison.OrdinalIgnoreCase)
					&& DateTime.TryParse (header.Value, CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal, out time)) {
					serverTime = time;
					hasTime = true;
				}
			}
		}
		if (!hasTime)
			Debug.Log ("No server time: " + www.error);
	}
}
