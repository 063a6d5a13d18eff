/*
 * Offers a revive at game over, with a 5 s countdown bar. Paying lights resets the player, resumes
 * play and triples the next price. Without enough lights it opens the purchase screen, whose
 * callback re-creates this offer. The video option hooks ad callbacks or shows a popup when no ad
 * is ready. If the timer runs out, the level fails.
 */
using UnityEngine;
using UnityEngine.UI;
using MineTo;

public class ReviveUI : MonoBehaviour {

    public static ReviveUI instance;
    /// <summary>
    /// Static so the price carries across revives within a run; ScoreUI.Start sets it back to 50,
    /// giving 50, 150, 450.
    /// </summary>
    public static int lightsForRevive = 50;
    float timer = 5f;
    public Image bar;
    public Text lightText;

    void Start()
    {
        GameState.state = GameState.States.Over;
        lightText.text = string.Empty + lightsForRevive;
    }

    void OnDestroy()
    {
        instance = null;
    }

    public static ReviveUI CreateUI()
    {
        if (instance == null)
        {
            GameObject go = UIObjectInstantiator.CreateObjectUI("Prefabs/UI/Revive");
            instance = go.GetComponent<ReviveUI>();
        }
        return instance;
    }

    public void OnButtonPressed(GameObject sender)
    {
        AudioController.ButtonSound();
        if (Global.lightCount >= lightsForRevive)
        {
            Global.lightCount -= lightsForRevive;
            lightsForRevive *= 3;
            Global.SetLights(Global.lightCount);
            // DontRequireReceiver means no error is raised if no component handles Reset.
            PlayerController.instance.gameObject.SendMessage("Reset", SendMessageOptions.DontRequireReceiver);
            GameState.state = GameState.States.Play;
            Destroy(gameObject);
        }
        else
        {
            // The re-created offer is a new instance, so its countdown starts again at 5 s.
            InAppPurchaseUI.CreateUI(()=>
            {   
                CreateUI();
            });
            Destroy(gameObject);
        }
    }

    public void onWatchVideoBtnClick() {
        AudioController.ButtonSound ();
        if(MineTo.DAdController.isAdAvailable()){
                        // Both callbacks are set before the ad is shown so they are in place when
                        // it ends.
                        MineTo.DAdController.onVideoAdFinish = () => {
                PlayerController.instance.gameObject.SendMessage ("Reset", SendMessageOptions.DontRequireReceiver);
                GameState.state = GameState.States.Play;     
            };
            MineTo.DAdController.onVideoAdClosed = () => {
                LevelController.instance.LevelFailed();
            };
            MineTo.DAdController.ShowInterstitial (true);


        } else {
            // Closing this popup fails the level, the same outcome as the countdown expiring.
            PopupUI.CreateUI("Ads not available at the moment.",new ButtonStat[]{new ButtonStat ("CLOSE", () => {LevelController.instance.LevelFailed();})},false);
        }
        // The object goes in every branch; the ad callbacks and popup action refer only to other
        // objects.
        Destroy(gameObject);
    }

	// Update is called once per frame
	void Update () {
		if (timer <= 0) {
            LevelController.instance.LevelFailed();
            Destroy(gameObject);
		} else {
			timer -= Time.deltaTime;
            if(bar) { 
                // With 2 s left the fill is 2 / 5 = 0.4.
                bar.fillAmount =  timer / 5f;
            }
		}
	}
}
