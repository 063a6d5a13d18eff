using System;
using System.Collections.Generic;
using System.Text.Json;
using System.Text.Json.Serialization;

/// <summary>
/// One level of Resources/Files/Levels: what the HUD says and rewards (info), and the goal (value).
/// Enum values are written by name in the JSON.
/// </summary>
[Serializable]
public class LevelData {

	public enum LevelType {
		KillEnemy,
		AvoidEnemy,
		CollectLights,
		Survive,
		MakeScore
	}

	public enum Withouts {
		None,
		KillEnemy,
		AvoidEnemy,
		CollectLights
	}

	public enum Withins {
		None,
		TimeLimit
	}

	[Serializable]
	public class Info {
		public string message;
		public int reward;
	}

	[Serializable]
	public class Value {
		public LevelType levelType;
		public Withouts without;
		public Withins within;
		// Kills, avoided enemies, lights, seconds survived or score, by levelType.
		public int levelTypeTarget;
		// Seconds allowed when within is TimeLimit.
		public int withinTarget;
	}

	public Info info;
	public Value value;

	static readonly JsonSerializerOptions jsonOptions = new JsonSerializerOptions {
		IncludeFields = true,
		Converters = { new JsonStringEnumConverter () }
	};

	/// <summary>
	/// Reads a JSON array of levels, in play order.
	/// </summary>
	public static List<LevelData> JsonToArrayList (string text) {
		return JsonSerializer.Deserialize<List<LevelData>> (text, jsonOptions);
	}
}
