// Stand-in for the admob ads plug-in (namespace admob): plain, a load makes an ad ready and a show sends its events.
using UnityEngine;

namespace admob
{
	public delegate void AdmobEventHandler(string eventName, string msg);

	public class AdmobEvent
	{
		public const string onAdClosed = "onAdClosed";
		public const string onRewarded = "onRewarded";
	}

	public class Admob
	{
		static Admob instance;

		public event AdmobEventHandler interstitialEventHandler;
		public event AdmobEventHandler rewardedVideoEventHandler;

		bool interstitialReady;
		bool videoReady;
		bool bannerVisible;

		public static Admob Instance()
		{
			if (instance == null) instance = new Admob();
			return instance;
		}

		public void initAdmob(string bannerId, string fullId)
		{
			Debug.Log("Admob: init " + fullId);
		}

		public bool isInterstitialReady()
		{
			return interstitialReady;
		}

		public void loadInterstitial()
		{
			interstitialReady = true;
		}

		public void showInterstitial()
		{
			if (!interstitialReady) return;
			interstitialReady = false;
			Send(interstitialEventHandler, AdmobEvent.onAdClosed);
		}

		public bool isRewardedVideoReady()
		{
			return videoReady;
		}

		public void loadRewardedVideo(string id)
		{
			videoReady = true;
		}

		/// <summary>
		/// A watched video: onRewarded, then onAdClosed; it must be loaded again.
		/// </summary>
		public void showRewardedVideo()
		{
			if (!videoReady) return;
			videoReady = false;
			Send(rewardedVideoEventHandler, AdmobEvent.onRewarded);
			Send(rewardedVideoEventHandler, AdmobEvent.onAdClosed);
		}

		public void showBanner()
		{
			bannerVisible = true;
		}

		public void removeBanner()
		{
			bannerVisible = false;
		}

		public bool isBannerVisible()
		{
			return bannerVisible;
		}

		/// <summary>
		/// Handlers of components that were destroyed since are skipped.
		/// </summary>
		static void Send(AdmobEventHandler handlers, string eventName)
		{
			if (handlers == null) return;
			foreach (AdmobEventHandler h in handlers.GetInvocationList()) {
				UnityEngine.Object owner = h.Target as UnityEngine.Object;
				if (h.Target is UnityEngine.Object && owner == null) continue;
				h(eventName, string.Empty);
			}
		}
	}
}
