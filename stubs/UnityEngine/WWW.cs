// Stand-in for the Unity engine's WWW download: no traffic unless GAME_SERVER_URL names a loopback server,
// which then gets the request's path and query.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWW
	{
		/// <summary>
		/// Requests give up after ten seconds with an error. Unity's WWW has no timeout of its own.
		/// </summary>
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
		volatile bool done;
		byte[] body = new byte[0];

		public WWW(string url)
		{
			string server = Environment.GetEnvironmentVariable("GAME_SERVER_URL");
			Uri baseUri, asked;
			if (string.IsNullOrEmpty(server)) Fail("no network");
			else if (!Uri.TryCreate(server, UriKind.Absolute, out baseUri) || !baseUri.IsLoopback) Fail("GAME_SERVER_URL is not a loopback address");
			else if (!Uri.TryCreate(url, UriKind.Absolute, out asked)) Fail("bad url " + url);
			else {
				string target = server.TrimEnd('/') + asked.PathAndQuery;
				Task.Run(() => Fetch(target));
			}
		}

		void Fail(string why) { error = why; done = true; }

		async Task Fetch(string target)
		{
			try {
				using (HttpResponseMessage r = await client.GetAsync(target)) {
					body = await r.Content.ReadAsByteArrayAsync();
					foreach (KeyValuePair<string, IEnumerable<string>> h in r.Headers) responseHeaders[h.Key] = string.Join(", ", h.Value);
					foreach (KeyValuePair<string, IEnumerable<string>> h in r.Content.Headers) responseHeaders[h.Key] = string.Join(", ", h.Value);
					if (!r.IsSuccessStatusCode) error = (int)r.StatusCode + " " + r.ReasonPhrase;
				}
			} catch (Exception e) {
				error = e.Message;
			} finally {
				done = true;
			}
		}

		public bool isDone { get { return done; } }
		/// <summary>null when the download worked.</summary>
		public string error { get; private set; }
		public string text { get { return done ? Encoding.UTF8.GetString(body) : ""; } }
		/// <summary>Header names in any case ("Date" or "DATE").</summary>
		public Dictionary<string, string> responseHeaders { get; } = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
	}
}
