/*
 * A persistent singleton that wraps the AdMob plugin. On Awake it initializes AdMob with the
 * Android interstitial id and subscribes to interstitial and rewarded-video events.
 * RequestInterstitial loads whichever of the two ad types is not ready. ShowInterstitial prefers a
 * ready rewarded video over an interstitial. The event handlers forward closes and rewards to
 * MineTo.DAdController, which grants 50 each time and starts a re-cache. The EventArgs handlers
 * only log.
 */
using System;
using UnityEngine;

public class GoogleMobileAdsDemoScript : MonoBehaviour
{
    public static GoogleMobileAdsDemoScript instance;

    public static string OutputMessage
    {
        set { outputMessage = value; }
    }

    static string outputMessage = string.Empty;

    void Awake()
    {
		instance = this;
		// The object survives scene loads, so the AdMob subscriptions are made only once per
		// instance.
		DontDestroyOnLoad(gameObject);
		initializeAds();
    }

	private void initializeAds () {

		string adUnitId = GameConstants.interstitialAdUnitId_Android;
		// The Android interstitial id is passed on every platform.
		admob.Admob.Instance().initAdmob("", adUnitId);
		admob.Admob.Instance().interstitialEventHandler += onInterstitialEvent;
		admob.Admob.Instance().rewardedVideoEventHandler += onVideoEvent;

	}
    // Load Interstitial.
	public void RequestInterstitial()
    {
		if(!admob.Admob.Instance().isInterstitialReady()){
			admob.Admob.Instance().loadInterstitial();
		}
		if(!admob.Admob.Instance().isRewardedVideoReady()){
			admob.Admob.Instance().loadRewardedVideo(GameConstants.videoAdUnitId);
		}
    }

	#region Interstitial callback handlers

	private void onInterstitialEvent(string eventName, string msg)
	{
		Debug.Log("handler onInterstitialEvent onAdmobEvent---"+eventName+"   "+msg);

		// Closing an interstitial both re-caches one and reports a 50 reward.
		if(eventName == admob.AdmobEvent.onAdClosed){
			MineTo.DAdController.CacheInterstitial();
			MineTo.DAdController.RewardVideoCompleted(50);
		}
    }

	private void onVideoEvent(string eventName, string msg)
	{
		Debug.Log("handler onVideoEvent onAdmobEvent---"+eventName+"   "+msg);

		// On a reward, 50 is granted and the close callback is cleared before onAdClosed arrives.
		if(eventName == admob.AdmobEvent.onRewarded){
			MineTo.DAdController.RewardVideoCompleted(50);
			MineTo.DAdController.onVideoAdClosed = null;
		}		
		if(eventName == admob.AdmobEvent.onAdClosed){
			// After a video closes, any ad type that is not ready is reloaded.
			RequestInterstitial();
			MineTo.DAdController.RewardVideoClosed();
		}
    }

	#endregion

	/// <summary>
	/// A ready rewarded video is always shown first. An interstitial is used only when no video is
	/// ready and forceVideo is false. The return value reports whether anything was shown.
	/// </summary>
	public bool ShowInterstitial(bool forceVideo = false){
		bool shown = false;
		if(admob.Admob.Instance().isRewardedVideoReady()){
			admob.Admob.Instance().showRewardedVideo();
			shown = true;
		}else if(admob.Admob.Instance().isInterstitialReady() && !forceVideo){
			admob.Admob.Instance().showInterstitial();
			shown = true;
		}else{
			print("Interstitial is not ready yet.");
		}
		return shown;
	}


    #region Banner callback handlers

    /// <summary>
    /// The banner handlers only log.
    /// </summary>
    public void HandleAdLoaded(object sender, EventArgs args)
    {
        print("HandleAdLoaded event received.");
    }

    public void HandleAdOpened(object sender, EventArgs args)
    {
        print("HandleAdOpened event received");
    }

    void HandleAdClosing(object sender, EventArgs args)
    {
        print("HandleAdClosing event received");
    }

    public void HandleAdClosed(object sender, EventArgs args)
    {
        print("HandleAdClosed event received");
    }

    public void HandleAdLeftApplication(object sender, EventArgs args)
    {
        print("HandleAdLeftApplication event received");
    }

    #endregion

    #region Interstitial callback handlers

    public void HandleInterstitialLoaded(object sender, EventArgs args)
    {
        print("HandleInterstitialLoaded event received.");
    }

    public void HandleInterstitialOpened(object sender, EventArgs args)
    {
        print("HandleInterstitialOpened event received");
    }

    void HandleInterstitialClosing(object sender, EventArgs args)
    {
        print("HandleInterstitialClosing event received");
    }

    public void HandleInterstitialClosed(object sender, EventArgs args)
    {
		// A closed interstitial triggers a re-cache through DAdController.
		MineTo.DAdController.CacheInterstitial();
        print("HandleInterstitialClosed event received");
    }

    public void HandleInterstitialLeftApplication(object sender, EventArgs args)
    {
        print("HandleInterstitialLeftApplication event received");
    }

    #endregion
}
