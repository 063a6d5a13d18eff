// Stand-in for the Facebook sign-in plug-in (Facebook.Unity): no network; log-ins and requests come back cancelled.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Facebook.Unity
{
	public interface IResult
	{
		string Error { get; }
		bool Cancelled { get; }
		string RawResult { get; }
		IDictionary<string, object> ResultDictionary { get; }
	}

	public interface ILoginResult : IResult { }

	public interface IAppRequestResult : IResult { }

	class FBResult : ILoginResult, IAppRequestResult
	{
		public string Error { get; }
		public bool Cancelled { get; private set; }
		public string RawResult { get; private set; }
		public IDictionary<string, object> ResultDictionary { get; private set; }

		/// <summary>
		/// No answer means the user cancelled.
		/// </summary>
		public FBResult(string raw)
		{
			Cancelled = raw == null;
			RawResult = raw ?? "{\"cancelled\":true}";
			ResultDictionary = (MiniJSON.jsonDecode(RawResult) as Dictionary<string, object>) ?? new Dictionary<string, object>();
		}
	}

	public static class FB
	{
		/// <summary>
		/// Test-only: the raw JSON answer of the next log-in (used once; null = cancelled).
		/// </summary>
		public static string NextLoginResult;

		/// <summary>
		/// Test-only: the raw JSON answer of the next app request, e.g. {"request":"1","to":"11,12"}
		/// (used once; null = cancelled).
		/// </summary>
		public static string NextAppRequestResult;

		public static bool IsLoggedIn { get; private set; }

		public static void Init(Action onInitComplete)
		{
			if (onInitComplete != null) onInitComplete();
		}

		public static void ActivateApp()
		{
			Debug.Log("FB: app activated");
		}

		public static void LogInWithReadPermissions(IEnumerable<string> permissions, Action<ILoginResult> callback)
		{
			FBResult result = new FBResult(NextLoginResult);
			NextLoginResult = null;
			if (!result.Cancelled) IsLoggedIn = true;
			if (callback != null) callback(result);
		}

		public static void AppRequest(string message, IEnumerable<string> to, IEnumerable<object> filters,
			IEnumerable<string> excludeIds, int? maxRecipients, string data, string title, Action<IAppRequestResult> callback)
		{
			FBResult result = new FBResult(NextAppRequestResult);
			NextAppRequestResult = null;
			if (callback != null) callback(result);
		}
	}
}
