using UnityEngine;
using System.Collections.Generic;
using System.Text.Json;

/// <summary>
/// Game values kept in memory until Flush, which writes them all as one JSON entry of PlayerPrefs
/// and saves it. Ints and strings share one table of text values.
/// </summary>
public static class AppPrefs {

	const string PREFS_KEY = "AppPrefs";

	static Dictionary<string, string> pending = new Dictionary<string, string> ();
	static Dictionary<string, string> stored;
	static string storedJson;

	/// <summary>
	/// The saved table, read again only when the PlayerPrefs entry changed.
	/// </summary>
	static Dictionary<string, string> Stored () {
		string json = PlayerPrefs.GetString (PREFS_KEY, "");
		if (stored == null || json != storedJson) {
			storedJson = json;
			stored = null;
			if (json.Length > 0) {
				try {
					stored = JsonSerializer.Deserialize<Dictionary<string, string>> (json);
				} catch (JsonException) {
					Debug.Log ("AppPrefs: unreadable saved values dropped");
				}
			}
			if (stored == null)
				stored = new Dictionary<string, string> ();
		}
		return stored;
	}

	static string Get (string key) {
		string value;
		if (pending.TryGetValue (key, out value) || Stored ().TryGetValue (key, out value))
			return value;
		return null;
	}

	public static int GetInt (string key) {
		return GetInt (key, 0);
	}

	public static int GetInt (string key, int defaultValue) {
		int value;
		return int.TryParse (Get (key), out value) ? value : defaultValue;
	}

	public static void SetInt (string key, int value) {
		pending [key] = value.ToString ();
	}

	public static string GetString (string key, string defaultValue) {
		return Get (key) ?? defaultValue;
	}

	public static void SetString (string key, string value) {
		pending [key] = value;
	}

	public static void Flush () {
		if (pending.Count == 0)
			return;
		Dictionary<string, string> all = new Dictionary<string, string> (Stored ());
		foreach (KeyValuePair<string, string> item in pending)
			all [item.Key] = item.Value;
		pending.Clear ();
		PlayerPrefs.SetString (PREFS_KEY, JsonSerializer.Serialize (all));
		PlayerPrefs.Save ();
	}

	public static void DeleteAll () {
		pending.Clear ();
		PlayerPrefs.SetString (PREFS_KEY, "");
		PlayerPrefs.Save ();
	}
}
