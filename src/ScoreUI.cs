/*
 * Shows the end-of-run score screen. CreateUI logs run statistics on every call, builds the screen
 * once under UIRoot, and runs ShowUI. ShowUI awards the level reward when cleared, keeps the best
 * score per level, posts to the leaderboard, and labels the main button Next or Retry. Button "0"
 * reloads the scene, advancing the level when cleared; "1" shares; "2" loads the Menu. Start
 * resets the revive price for the next run.
 */
using UnityEngine;
using UnityEngine.UI;
using Facebook.Unity;
using MineTo;

public class ScoreUI : MonoBehaviour {

    public static ScoreUI instance;

    public Text[] values;
    public Text nextButtonText;

    public GameObject shareButton;
	private int currentLevel = 1;
    void Start()
    {
        ReviveUI.lightsForRevive = 50;
        AudioController.BackgroundMusicVolume(0.3f);
    }

    void OnDestroy()
    {
        instance = null;
    }

    public static ScoreUI CreateUI()
    {
		// These events are logged even when the screen already exists.
		StatsManager.I.AddEvent(StatEventType.RunEnded,1);
		StatsManager.I.AddEvent(StatEventType.CoinCollectedOnRunEnd,Global.currentRunCoinCount);
        if (instance == null)
        {
            GameObject go = Instantiate(Resources.Load("Prefabs/UI/Score")) as GameObject;
            Transform uiRoot = GameObject.Find("UIRoot").transform;
            go.transform.SetParent(uiRoot, false);
            go.transform.localScale = Vector3.one;
            instance = go.GetComponent<ScoreUI>();
            instance.ShowUI();
        }

        return instance;
    }

    public void ShowUI()
    {
        // Rewards are indexed from zero, so level 1 uses LevelReward(0); a failed level earns 0.
        int reward = LevelController.instance.isLevelCleared ? LevelController.LevelReward(LevelController.currentLevel - 1) : 0;
        Global.lightCount += reward;
        Global.SetLights(Global.lightCount);

        // Best scores are stored per level under keys like "Score3" and only overwritten by a
        // higher score.
        if (AppPrefs.GetInt("Score" + LevelController.currentLevel, 0) <
            LevelController.instance.Score)
        {
            AppPrefs.SetInt("Score" + LevelController.currentLevel, LevelController.instance.Score);
        }
        AppPrefs.Flush();
        values[0].text = string.Empty + reward;
        values[1].text = string.Empty + LevelController.instance.Score;
        // Read after saving, so it shows the best score including this run.
        values[2].text = string.Empty + AppPrefs.GetInt("Score" + LevelController.currentLevel);

        // Kept so button "0" advances from the level this screen was shown for.
        currentLevel = LevelController.currentLevel;
        Global.SaveScoreOnLeaderBoard();
        nextButtonText.text = LevelController.instance.isLevelCleared? "Next": "Retry";
        shareButton.SetActive(LevelController.instance.isLevelCleared);
    }

    public void OnButtonPressed(GameObject sender) {
        AudioController.ButtonSound ();
        int id = int.Parse(sender.name);
        switch (id) {
		case 0:
			StatsManager.I.AddEvent(StatEventType.RetryRun,1);
            if(LevelController.instance.isLevelCleared) {
                    
					// Set before the reload so the reloaded scene starts at the next level; on
					// failure the same level repeats.
					LevelController.currentLevel = currentLevel + 1;
            }
                Application.LoadLevel (Application.loadedLevel);
                Destroy (gameObject);
                break;
            case 1:
            FeedShare();
            break;

            case 2: Application.LoadLevel ("Menu"); Destroy (gameObject); break;
        }
    }

    private void ShowAd()
    {
        MineTo.DAdController.ShowInterstitial(true);
    }



    void FbLoggedIn(ILoginResult result)
    {
        // Sharing goes on only for a login result with no error, not cancelled, and with a raw
        // result.
        if (result == null || !string.IsNullOrEmpty(result.Error) || result.Cancelled || string.IsNullOrEmpty(result.RawResult))
        {
            return;
        }
        FeedShare();
    }

    void FeedShare()
    {
        IntentShare.Share();
    }
}
