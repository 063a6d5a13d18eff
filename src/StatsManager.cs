using UnityEngine;
using System;
using System.Text.Json;

public enum StatEventType {
	GameClose,
	PlayerRevived,
	AdWatched,
	RunEnded,
	CoinCollectedOnRunEnd,
	RetryRun
}

/// <summary>
/// Lifetime figures, saved as JSON; short names keep the saved text small.
/// </summary>
[Serializable]
public class StatsData {
	public int aw;	// ads watched
	public int rc;	// revivals
	public int rtc;	// retries
	public int tdg;	// total game duration, whole seconds
	public int tcc;	// total coins collected
	public int hcs;	// highest coins in a single run
	public int tpr;	// total runs
}

/// <summary>
/// Turns game events into lifetime figures and saves them in PlayerPrefs after every event.
/// </summary>
public class StatsManager {

	const string PREFS_KEY = "Stats";
	static readonly JsonSerializerOptions jsonOptions = new JsonSerializerOptions { IncludeFields = true };
	static StatsManager instance;

	public StatsData Data = new StatsData ();
	// Time.time up to which play time is already counted in tdg.
	float countedTime;

	public static StatsManager I {
		get {
			if (instance == null) {
				instance = new StatsManager ();
				instance.Init ();
			}
			return instance;
		}
	}

	/// <summary>
	/// Reads the saved figures; a wipe of PlayerPrefs before this starts them from zero. Play time
	/// counted since the launch's start is kept, so a Menu load does not drop the time of a run.
	/// </summary>
	public void Init () {
		Data = null;
		string json = PlayerPrefs.GetString (PREFS_KEY, "");
		if (json.Length > 0) {
			try {
				Data = JsonSerializer.Deserialize<StatsData> (json, jsonOptions);
			} catch (JsonException) {
				Debug.Log ("Stats: unreadable saved figures dropped");
			}
		}
		if (Data == null)
			Data = new StatsData ();
		// A new launch's clock starts again from 0.
		countedTime = Mathf.Min (countedTime, Time.time);
	}

	/// <summary>
	/// GameClose takes Time.time and adds the play time since the last close; CoinCollectedOnRunEnd
	/// takes a run's coins; the others take a count.
	/// </summary>
	public void AddEvent (StatEventType type, float value) {
		int count = (int)value;
		switch (type) {
		case StatEventType.GameClose:
			int seconds = (int)(value - countedTime);
			if (seconds > 0) {
				Data.tdg += seconds;
				countedTime += seconds;
			}
			break;
		case StatEventType.PlayerRevived:
			Data.rc += count;
			break;
		case StatEventType.AdWatched:
			Data.aw += count;
			break;
		case StatEventType.RunEnded:
			Data.tpr += count;
			break;
		case StatEventType.CoinCollectedOnRunEnd:
			Data.tcc += count;
			if (count > Data.hcs)
				Data.hcs = count;
			break;
		case StatEventType.RetryRun:
			Data.rtc += count;
			break;
		}
		PlayerPrefs.SetString (PREFS_KEY, JsonSerializer.Serialize (Data, jsonOptions));
		PlayerPrefs.Save ();
	}
}
