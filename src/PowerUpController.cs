using UnityEngine;
using System;
using System.Collections.Generic;

public enum PowerUpTypes {
	Magnet,
	JetPack,
	Warp,
	Invisibility,
	CoinMultiplier
}

[Serializable]
public class PowerUpLevelData {
	// Lights that raise the power-up from this level to the next.
	public int levelUpCost;
	// Seconds the power-up lasts at this level, or the coin multiplier for CoinMultiplier.
	public float value;
}

/// <summary>
/// Holds the power-up and coin meter data from Prefabs/PowerUpController and keeps the power-ups'
/// levels in AppPrefs ("PU_" + type): read in Start, saved whenever a level changes.
/// </summary>
public class PowerUpController : MonoBehaviour {

	public static PowerUpController instance;

	public static PowerUpController Instance {
		get {
			return instance;
		}
	}

	public PowerUpData[] AllPowerUps;
	public List<CoinMeterData> coinMultiplierData;

	int[] savedLevels;

	void Awake () {
		if (instance != null && instance != this) {
			Destroy (gameObject);
			return;
		}
		instance = this;
		DontDestroyOnLoad (gameObject);
	}

	/// <summary>
	/// Levels are read in Start, after Global.Start has wiped old prefs on a version change.
	/// </summary>
	void Start () {
		savedLevels = new int[AllPowerUps.Length];
		for (int i = 0; i < AllPowerUps.Length; i++) {
			PowerUpData power = AllPowerUps [i];
			int level = AppPrefs.GetInt (PrefsKey (power), power.startLevel);
			power.currentLevel = savedLevels [i] = Mathf.Clamp (level, 0, power.levels.Length - 1);
		}
	}

	void Update () {
		bool changed = false;
		for (int i = 0; i < AllPowerUps.Length; i++) {
			if (AllPowerUps [i].currentLevel != savedLevels [i]) {
				savedLevels [i] = AllPowerUps [i].currentLevel;
				AppPrefs.SetInt (PrefsKey (AllPowerUps [i]), savedLevels [i]);
				changed = true;
			}
		}
		if (changed)
			AppPrefs.Flush ();
	}

	static string PrefsKey (PowerUpData power) {
		return "PU_" + power.powerType;
	}

	/// <summary>
	/// The coin multiplier power-up's value at its current level; 1 without that power-up.
	/// </summary>
	public int GetCoinMultiplier () {
		foreach (PowerUpData power in AllPowerUps) {
			if (power.powerType == PowerUpTypes.CoinMultiplier)
				return Mathf.Max (1, (int)power.levels [power.currentLevel].value);
		}
		return 1;
	}
}
