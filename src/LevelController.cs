/*
 * Tracks a level's progress counters and timer and, each frame of play, compares them with targets
 * from JSON level data, either completing the level, failing it when a time limit runs out, or
 * resetting progress after a forbidden action. LoadLevels must fill the static list before Start,
 * which sets the instance, reads the current level's rules and builds the HUD panels that Update
 * rewrites. Completion and failure both set the game state to Over, which stops Update's checks,
 * and schedule the score screen.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class LevelController :MonoBehaviour {

	public static LevelController instance;
	int enemyAvoided;
	int enemyKilled;
	float timer;

	int lightsCollected;
	int score;

	Text [] labels;

	LevelData.LevelType type;
	LevelData.Withouts without;
	LevelData.Withins within;

	int typeTarget;
	int withinTarget;

	/// <summary>
	/// One-based level number, read as levels[currentLevel - 1]; being static, it outlives this
	/// component.
	/// </summary>
	public static int currentLevel = 1;

	public AudioClip levelFinishClip;
	public AudioClip levelFailedClip;

	static List<LevelData> levels;

	public bool isLevelCleared;

	// Use this for initialization
	void Start () {

		instance = this;

		SetLevel();
		SetDifficulty();
	}
	
	#region public variables

	public int EnemyAvoided {
		get {
			return enemyAvoided;
		}
		set {
			enemyAvoided = value;
		}
	}

	/// <summary>
	/// Any assignment also zeroes the avoided count, so avoided enemies are counted only since the
	/// kill count last changed.
	/// </summary>
	public int EnemyKilled {
		get {
			return enemyKilled;
		}
		set {
			enemyKilled = value;
			enemyAvoided = 0;
		}
	}

	public int LightsCollected {
		get {
			return lightsCollected;
		}
		set {
			lightsCollected = value;
		}
	}

	public int Score {
		get {
			return score;
		}
		set {
			score = value;
		}
	}

	#endregion

	public void LevelCompleted()
	{
		GameState.state = GameState.States.Over;
		PlayerController.instance.playerState = PlayerStates.Die;

		PlayerController.instance.jumpKey = false;
		Destroy (HudUI.instance.gameObject);
		// Enemies are killed after 0.7 s, and the score screen follows at 1 s.
		Invoke ("KillAllEnemies", 0.7f);

		// Unlocks the next level only from the highest level reached: a saved 3 while playing 3
		// stores 4, but replaying 1 leaves 3.
		if (AppPrefs.GetInt ("Level", 1) <= currentLevel) {
			AppPrefs.SetInt ("Level", currentLevel + 1);
		}

		isLevelCleared = true;
		Invoke ("ShowScoreUI", 1);

		if (levelFinishClip) {
			AudioController.PlaySound (PlayerController.instance.GetComponent<AudioSource> (), levelFinishClip);
		}

	}

	void KillAllEnemies()
	{
		var enemies = FindObjectsOfType<EnemyController> ();
		for (int i = 0; i < enemies.Length; i++) {
			enemies [i].Die ();
		}
	}

	public void LevelFailed()
	{
		GameState.state = GameState.States.Over;

		PlayerController.instance.playerState = PlayerStates.Die;
		Destroy (HudUI.instance.gameObject);

		isLevelCleared = false;
		Invoke ("ShowScoreUI", 1);

		if (levelFailedClip) {
			AudioController.PlaySound (PlayerController.instance.GetComponent<AudioSource> (), levelFailedClip);
		}
	}

	public void ShowScoreUI()
	{
		ScoreUI.CreateUI ();
	}

	public void Update()
	{
		if (GameState.state != GameState.States.Play) {
			return;
		}

		// Example: Survive with target 30 and a 60 s limit; at timer 12.4 the panels read 17 and
		// 47, and success comes once the timer reaches 30 while still under 60.
		timer+= Time.deltaTime;

		float progress = 0;
		switch (type) {
		case LevelData.LevelType.KillEnemy:
			progress = enemyKilled;
			break;
		case LevelData.LevelType.AvoidEnemy:
			progress = enemyAvoided;
			break;
		case LevelData.LevelType.CollectLights:
			progress = lightsCollected;
			break;
		case LevelData.LevelType.Survive:
			progress = timer;
			break;
		case LevelData.LevelType.MakeScore:
			progress = score;
			break;
		}
		bool isSuccess = progress >= typeTarget;
		bool isWithin = false;

		// The goal panel shows its count, or the seconds left to survive; a time limit adds a last panel.
		labels [0].text = "" + (int)(type == LevelData.LevelType.Survive ? typeTarget - timer : progress);
		if (within == LevelData.Withins.TimeLimit) {
			labels [labels.Length - 1].text = "" + (int)(withinTarget - timer);
		}

		switch (within) {
		case LevelData.Withins.None:
			isWithin = true;
			break;
		case LevelData.Withins.TimeLimit:
			if (timer < withinTarget) {
				isWithin = true;
			}
			break;
		}

		bool _without = true;

		switch (without) {
		case LevelData.Withouts.None:
			break;
		case LevelData.Withouts.KillEnemy:
			if (enemyKilled > 0)
				_without = false;
			break;
		case LevelData.Withouts.AvoidEnemy:
			if (enemyAvoided > 0)
				_without = false;
			break;
		case LevelData.Withouts.CollectLights:
			if (lightsCollected > 0)
				_without = false;
			break;
		}

		// A forbidden action is checked first and restarts all counters and the timer instead of
		// failing, even on the frame the target is met; with no time limit, Update never fails the
		// level.
		if (!_without) {
			ResetValues ();
		} else if (isSuccess && isWithin) {
			LevelCompleted ();
		} else if (!isWithin) {
			LevelFailed ();
		}

	}

	/// <summary>
	/// Zeroing the timer also restarts both the Survive countdown and the time limit.
	/// </summary>
	public void ResetValues()
	{
		enemyKilled = 0;
		enemyAvoided = 0;
		lightsCollected = 0;
		timer = 0;
		score = 0;
	}



	#region Level Loading

	public static void LoadLevels()
	{
		TextAsset targetFile = Resources.Load("Files/Levels", typeof(TextAsset)) as TextAsset; 
		levels=LevelData.JsonToArrayList(targetFile.text);
	}

	public static int MaxLevels {
		get {
			return levels.Count;
		}
	}

	/// <summary>
	/// Takes a zero-based index, unlike SetLevel's one-based currentLevel.
	/// </summary>
	public static string LevelMessage(int level)
	{
		return levels [level].info.message;
	}

	public static int LevelReward(int level)
	{
		return levels [level].info.reward;
	}

	#endregion

	#region SetLevel
	public void SetLevel()
	{
		// Clamps only from above: with 10 levels, 12 becomes 10.
		if (currentLevel > MaxLevels) {
			currentLevel = MaxLevels;
		}
	
		LevelData data = levels [currentLevel - 1];

		type = data.value.levelType;
		without = data.value.without;
		within = data.value.within;

		typeTarget = data.value.levelTypeTarget;

		withinTarget = data.value.withinTarget;

		// The goal label comes first and the time-limit label last, matching labels[0] and
		// labels[Length - 1] in Update.
		List<string> labels = new List<string> (0);

		switch (type) {
		case LevelData.LevelType.KillEnemy:
			labels.Add ("Enemy Killed");
			break;
		case LevelData.LevelType.AvoidEnemy:
			labels.Add ("Enemy Avoided");
			break;
		case LevelData.LevelType.CollectLights:
			labels.Add ("Lights Collected");
			break;

		case LevelData.LevelType.Survive:
			labels.Add ("Time Left");
			break;
		case LevelData.LevelType.MakeScore:
			labels.Add ("Score");
			break;
		}

		switch (within) {
		case LevelData.Withins.None:
			//don't do anything
			break;
		case LevelData.Withins.TimeLimit:
			labels.Add ("Time Left");
			break;

		}

		var hud = HudUI.CreateUI ();
		hud.CreatePanels (labels.ToArray ());
		this.labels = hud.panels;
		HudUI.instance.ShowMessage ("Level " + currentLevel + "\n" + data.info.message);
	}
	#endregion

	#region difficulty
	/// <summary>
	/// Level 1 disables both enemy types and level 2 only the flying one; later levels leave both
	/// as set in the scene.
	/// </summary>
	public void SetDifficulty()
	{
		if (currentLevel < 3) {
			flyingEnemy.SetActive (false);
		}
		if (currentLevel < 2) {
			runnableEnemy.SetActive (false);
		}
	}
	#endregion

	#region EnemyObstacles

	public GameObject runnableEnemy;
	public GameObject flyingEnemy;

	#endregion
}
