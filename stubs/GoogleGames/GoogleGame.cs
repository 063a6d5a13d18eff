// Stand-in for the Google game services plug-in (namespace google.service.game): sign-in and leaderboards, kept locally.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace google.service.game
{
	public class GameEvent
	{
		public const string onConnectSuccess = "onConnectSuccess";
	}

	public class GoogleGame
	{
		public delegate void GameEventHandler(int resultCode, string eventName, string msg);

		public event GameEventHandler gameEventHandler;

		static GoogleGame instance;
		Dictionary<string, long> scores = new Dictionary<string, long>();
		GoogleGameCallbacks callbacks;

		public static GoogleGame Instance()
		{
			if (instance == null) instance = new GoogleGame();
			return instance;
		}

		/// <summary>
		/// Connects at once; like the device, the plug-in answers on the next frame, so handlers
		/// added right after this call hear onConnectSuccess.
		/// </summary>
		public void login(bool showUI, bool retry)
		{
			if (callbacks == null) {
				GameObject go = new GameObject("GoogleGameCallbacks");
				UnityEngine.Object.DontDestroyOnLoad(go);
				callbacks = go.AddComponent<GoogleGameCallbacks>();
			}
			callbacks.pending.Add(() => Send(GameEvent.onConnectSuccess));
		}

		/// <summary>
		/// A leaderboard keeps each player's best score.
		/// </summary>
		public void submitLeaderboardScore(string leaderboardId, long score)
		{
			long best;
			if (!scores.TryGetValue(leaderboardId, out best) || score > best) scores[leaderboardId] = score;
		}

		public void showLeaderboards()
		{
			Debug.Log("Leaderboards:");
			foreach (KeyValuePair<string, long> entry in scores)
				Debug.Log(entry.Key + ": " + entry.Value);
		}

		void Send(string eventName)
		{
			if (gameEventHandler == null) return;
			foreach (GameEventHandler h in gameEventHandler.GetInvocationList()) {
				UnityEngine.Object owner = h.Target as UnityEngine.Object;
				if (h.Target is UnityEngine.Object && owner == null) continue;
				h(0, eventName, string.Empty);
			}
		}
	}

	/// <summary>
	/// The object that receives the plug-in's answers (one frame later).
	/// </summary>
	class GoogleGameCallbacks : MonoBehaviour
	{
		public List<Action> pending = new List<Action>();

		void Update()
		{
			List<Action> now = new List<Action>(pending);
			pending.Clear();
			foreach (Action a in now) a();
		}
	}
}
