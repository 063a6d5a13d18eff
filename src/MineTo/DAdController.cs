/*
 * Runs ads for the whole game from static state that lasts across scene loads. On start it reads
 * ad settings from a remote text document, then caches an interstitial and, a moment later, a
 * rewarded video. Rewarded videos are shown by trying two providers in an order set by the remote
 * priority, falling back to the other. When a video ends, the finish handlers get the reward and
 * the one-shot handlers are cleared so they do not fire for a later ad.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using System;
using System.Collections;
using System.Collections.Generic;

namespace MineTo
{
    public class DAdController : MonoBehaviour
    {
        string urlLink = "https://docs.google.com/document/export?format=txt&id=YOUR_DOCUMENT_ID&token=YOUR_ACCESS_TOKEN";
        static bool disable;
        static bool firstVideo = true;
        static int frequency = 1;
        static int adcounter = -1;
        static bool isAlterAds;
        /// <summary>
        /// Set false by ShowInterstitial; while false, the next reward completion also records an
        /// AdWatched stat, then it resets to true.
        /// </summary>
        static bool adDone = true;
        /// <summary>
        /// Unlike onVideoAdFinish and onVideoAdClosed, this handler is never cleared here, so
        /// subscribers stay until they remove themselves.
        /// </summary>
        public static Action<int> onVideoFinish;
        public static Action onVideoAdFinish;
        public static Action onVideoAdClosed;
        /// <summary>
        /// 1 means Unity Ads is tried first, 0 means the other provider is tried first.
        /// </summary>
        static int priority;
        void Start()
        {
            // Keeps this object alive across scene loads so the coroutine and delayed Invoke still
            // complete.
            DontDestroyOnLoad(gameObject);
            if (disable)
                return;

            StartCoroutine(GetAdValue());
            InitAds();
        }

        void InitAds()
        {
            // The 0.1 second delay runs the first rewarded-video load on a later frame instead of
            // inside Start.
            Invoke("FirstTimeVideoCache", 0.1f);
            CacheInterstitial();
        }

        IEnumerator GetAdValue()
        {
            WWW www = new WWW(urlLink);
            yield return www;
            if (string.IsNullOrEmpty(www.error))
            {
                string txt = www.text;
                // The exported text must hold a JSON object; anything before the first '{' is
                // dropped before parsing.
                txt = txt.Substring(txt.IndexOf('{'));
                Debug.Log("Data: " + txt);

                Dictionary<string, object> ads = MiniJsonExtensions.DictionaryFromJson(txt);
                // A remote value of 1 gives true, any other number gives false.
                firstVideo = int.Parse(ads["firstVideo"].ToString()) == 1;
                frequency = int.Parse(ads["frequency"].ToString());
                // Only an exact, case-sensitive "UnityAds" gives 1; every other value gives 0.
                priority = ads["priority"].ToString().Equals("UnityAds") ? 1 : 0;

                Debug.Log("AdValue: " + firstVideo + " Frequency: " + frequency + " Priority: " + priority);
            }
        }

        void OnDestroy()
        {
            if (disable)
                return;
        }

        public static void CacheInterstitial()
        {
            GoogleMobileAdsDemoScript.instance.RequestInterstitial();
        }

        /// <summary>
        /// Shows the interstitial. It do not depend on the AdController's outside reshedule system.
        /// </summary>
        /// <returns><c>true</c>, if interstitial was shown, <c>false</c> otherwise.</returns>
        public static Boolean ShowInterstitial(bool forced)
        {
            adDone = false;

            return GoogleMobileAdsDemoScript.instance.ShowInterstitial(false);
        }


        public static bool isAdAvailable()
        {
            // True if either a rewarded video or an interstitial is loaded.
            return admob.Admob.Instance().isRewardedVideoReady() || admob.Admob.Instance().isInterstitialReady();
        }


        public static Boolean ShowInterstitial()
        {
            return ShowInterstitial(false);
        }

        public static void ShowBanner()
        {
            if (disable)
                return;
            admob.Admob.Instance().showBanner();
        }

        public static void HideBanner()
        {
            if (disable)
                return;
            admob.Admob.Instance().removeBanner();
        }

        void FirstTimeVideoCache()
        {
            CacheRewardVideo();
        }

        public static void CacheRewardVideo()
        {
            if (disable)
                return;
            // Loads only when no rewarded video is ready, so repeated calls do not start a second
            // load.
            if (!admob.Admob.Instance().isRewardedVideoReady())
                admob.Admob.Instance().loadRewardedVideo(GameConstants.videoAdUnitId);
        }

        public static Boolean ShowRewardVideo()
        {
            if (disable)
                return false;
            // With priority 1, Unity Ads is tried and the other provider only if it fails; the
            // result is true if either one showed.
            if (priority == 0)
            {
                if (!ShowVungleAds())
                    return ShowUnityAds();

                return true;
            }
            else
            {
                if (!ShowUnityAds())
                    return ShowVungleAds();

                return true;
            }
        }

        static bool ShowUnityAds()
        {
            if (Advertisement.IsReady())
            {
                var options = new ShowOptions();
                options.resultCallback = result =>
                {
                    // Only a fully watched video pays out; skipped or failed views give no reward.
                    if (result == ShowResult.Finished)
                        RewardVideoCompleted(GameConstants.rewardForAd);
                };
				
                Advertisement.Show("rewardedVideo", options);
                return true;
            }
            return false;
        }

        static bool ShowVungleAds()
        {
            return false;
        }

        public static void RewardVideoCompleted(int amount)
        {
            // Counts the ad only when an interstitial request left adDone false.
            if (!adDone){
                StatsManager.I.AddEvent(StatEventType.AdWatched, 1);
            }
            
            if (onVideoFinish != null)
                onVideoFinish.Invoke(amount);
            if (onVideoAdFinish != null)
                onVideoAdFinish.Invoke();
            // One-shot handlers are cleared after use so the next ad's subscribers start fresh.
            onVideoAdFinish = null;
            onVideoAdClosed = null;
            
            adDone = true;
        }

        public static void RewardVideoClosed()
        {
            if (onVideoAdClosed != null)
                onVideoAdClosed.Invoke();
            
            // Closing drops both one-shot handlers without calling the finish handler, and leaves
            // adDone unchanged.
            onVideoAdClosed = null;
            onVideoAdFinish = null;
        }
    }
}
