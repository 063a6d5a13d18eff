/*
 * Drives the HUD border, a lazily created singleton that animates the light counter toward
 * Global.lightCount and fills a coin meter toward the limit of the current multiplier level from
 * PowerUpController. CreateUI builds it under UIRoot and resets the multiplier to level 1 and the
 * meter to empty. When the meter fills, the game is paused and a popup offers an ad. The
 * multiplier level rises only in the ad-finished callback, and the popup's buttons and ad
 * callbacks put back the saved time scale.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using MineTo;
using System;

public class BorderUI : MonoBehaviour
{
    /// <summary>
    /// Set only by CreateUI and cleared in OnDestroy, so the next CreateUI after a destroy builds a
    /// fresh panel.
    /// </summary>
    public static BorderUI instance;
    public Text light;
    int currentLight = 0;
    public GameObject top;
    public GameObject bottom;
    public GameObject left;
    public GameObject right;
    /// <summary>
    /// True while CountAnimation runs, so a new count change waits for it to finish instead of
    /// starting a second animation on the same label.
    /// </summary>
    bool isRunning = false;
    public GameObject lightPanel;
    public GameObject multiplierPanel;
    public Image coinMeter;
    public Image multiplier;
    public int coinLimit;
    public int upperLimit;
	/// <summary>
	/// Blocks updateCoinMeter while the coin-limit popup is open, so further coins do not open
	/// another popup.
	/// </summary>
	private bool showingCoinLimitPopUp = false;

    // Use this for initialization
    void Start()
    {

        // With false as the second argument, the panel keeps its local position, rotation and
        // scale as it becomes a sibling of the border.
        lightPanel.transform.SetParent(transform.parent, false);
        multiplierPanel.SetActive(false);
        resetMultiplierIcons();
        resetCoinMeter();
    }

	 public static BorderUI CreateUI()
    {
        if (instance == null)
        {
            GameObject panel = Instantiate(Resources.Load("Prefabs/UI/Border")) as GameObject;
            GameObject root = GameObject.Find("UIRoot");
            panel.transform.SetParent(root.transform, false);
            panel.transform.localScale = Vector3.one;
            BorderUI ui = panel.GetComponent<BorderUI>();
            instance = ui;
        }

        // These resets run on every call, not only on creation, so each run starts at multiplier
        // level 1 with an empty meter.
        instance.resetMultiplierIcons();
        instance.resetCoinMeter();
        instance.multiplierPanel.SetActive(false);
        return instance;
    }


    void CreateBorder()
    {
        top.SetActive(true);
        bottom.SetActive(true);
        left.SetActive(true);
        right.SetActive(true);
    }

    public void DestroyBorder()
    {
        top.SetActive(false);
        bottom.SetActive(false);
        left.SetActive(false);
        right.SetActive(false);
    }

    void OnDestroy()
    {
        instance = null;
    }
	// Update is called once per frame
	void LateUpdate () 
	{
        // Skipped while time is stopped; SetAsLastSibling keeps the light panel drawn above its
        // siblings.
        if(light && Time.timeScale > 0)
        {
            lightPanel.transform.SetAsLastSibling();
            if (Global.lightCount != currentLight && !isRunning)
            {
                StartCoroutine(CountAnimation(light, currentLight, Global.lightCount));
                // currentLight takes the target at once; a change arriving while an animation runs
                // is picked up after it ends, animating from this value.
                currentLight = Global.lightCount;
               
            }
        }


	}

    IEnumerator CountAnimation(Text label, float start, float final)
    {
        isRunning = true;
         // A tenth of a second per unit changed, clamped to 0.1–2 s: 0 to 5 lasts 0.5 s, 0 to 25
         // lasts 2 s.
         float duration = Mathf.Clamp(Mathf.Abs( (final - start)/10 ), .1f, 2f);
        float value = start;
		float dir = final > start? 1: -1;
		
		// Multiplying by dir makes the test work when counting up or down; the value may overshoot
		// on the last frame, so the exact final number is written after the loop.
		while ((final - value)*dir > 0f)
		{
			value += (final - start) * Time.deltaTime / duration;
			label.text = string.Empty+ (int)value;
			yield return 0;
         }
		 
		label.text = string.Empty+ (int)final;
        isRunning = false;
    }

    public void updateCoinMeter()
    {
        // At the highest multiplier level the meter stays full and no popup is raised.
        if (Global.multiplierLevel == PowerUpController.instance.coinMultiplierData.Count)
        {
            coinMeter.fillAmount = 1.0f;
            return;
        }


		if(showingCoinLimitPopUp == true)
		{
			return;
		}
		
		
        coinLimit = Global.coinLimit;
        // Levels are 1-based, so level 1 reads entry 0. Example: 30 coins against a limit of 60
        // fills the meter to 0.5.
        upperLimit = PowerUpController.instance.coinMultiplierData[Global.multiplierLevel - 1].coinLimit;
        coinMeter.fillAmount = (float)Global.coinLimit / (float)upperLimit;

        if(Global.coinLimit >= upperLimit)
        {
            // Holds the time scale in force before the pause, so the callbacks can restore it.
            float ts = Time.timeScale;
            String text = "Alpha collected " + Global.coinLimit +  " coins. To increase the multiplier to " + (Global.multiplierLevel + 1) +"x you must watch the ad.";
			showingCoinLimitPopUp = true;

			if(MineTo.DAdController.isAdAvailable())
			{
				MineTo.DAdController.ShowInterstitial(true);
			}
			
            var popup = PopupUI.CreateUI(text, new ButtonStat[] { new ButtonStat("CANCEL", () => { 
            showingCoinLimitPopUp = false;
            Time.timeScale = ts;resetCoinMeter(); }, true, false), new ButtonStat("OK",
					() => { 
						if(MineTo.DAdController.isAdAvailable())
						{
                            showingCoinLimitPopUp = false;
							// The level rises only when the video finishes; reaching the last
							// entry leaves the meter full, otherwise it is emptied for the next
							// limit.
							MineTo.DAdController.onVideoAdFinish = () => 
							{
								Time.timeScale = ts;	
								Global.multiplierLevel++;
								multiplier.sprite = PowerUpController.instance.coinMultiplierData[Global.multiplierLevel - 1].multiplierIcon;
								if (Global.multiplierLevel == PowerUpController.instance.coinMultiplierData.Count)
								{
									coinMeter.fillAmount = 1.0f;
								}
								else
								{
									resetCoinMeter();	
								}
							};

							// If only this callback runs, the game unpauses but Global.coinLimit
							// is not reset, so a later updateCoinMeter call raises the popup
							// again.
							MineTo.DAdController.onVideoAdClosed = () => 
							{
								Time.timeScale = ts;
							};
                            
							bool isShown = MineTo.DAdController.ShowInterstitial(true);
							if(isShown == false) 
							{
							 	Time.timeScale = ts;
							}
						}
						else
						{
							PopupUI.CreateUI("Ads not available at the moment.", new ButtonStat[] { new ButtonStat("CLOSE",
									() => { showingCoinLimitPopUp = false;  Time.timeScale = ts; resetCoinMeter(); }) }, false);
						}

                    }, true, true) },
				
				false);
            // Time is stopped only after the popup is built, while ts already holds the earlier
            // scale.
            Time.timeScale = 0;
            
		}

    }

    /// <summary>
    /// Zeroes the shared Global.coinLimit counter as well as the bar.
    /// </summary>
    public void resetCoinMeter()
    {
        Global.coinLimit = 0;
        coinMeter.fillAmount = 0;
    }

    void resetMultiplierIcons()
    {
        // Requires PowerUpController.instance and at least one coinMultiplierData entry.
        Global.multiplierLevel = 1;
        multiplier.sprite = PowerUpController.instance.coinMultiplierData[Global.multiplierLevel - 1].multiplierIcon;
    }
}
