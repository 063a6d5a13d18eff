// Stand-in for the document and time server that the game reads through WWW (news feed, ad settings, Date header).
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;

/// <summary>
/// Answers /document/export?...&amp;id=ID with the text of FOLDER/ID.txt, on 127.0.0.1 only.
/// Usage: DocServer [port (8089)] [folder (docs beside the program)]. Stops on Enter or Ctrl-C.
/// </summary>
public static class Program
{
	public static int Main(string[] args)
	{
		int port = args.Length > 0 ? int.Parse(args[0]) : 8089;
		string folder = Path.GetFullPath(args.Length > 1 ? args[1] : Path.Combine(AppContext.BaseDirectory, "docs"));

		HttpListener listener = new HttpListener();
		listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
		listener.Start();
		Console.WriteLine("Serving " + folder + " at http://127.0.0.1:" + port + "/ (Enter or Ctrl-C stops)");

		Thread loop = new Thread(() => {
			while (listener.IsListening) {
				HttpListenerContext ctx;
				try { ctx = listener.GetContext(); }
				catch (Exception) { break; }
				Answer(ctx, folder);
			}
		});
		loop.IsBackground = true;
		loop.Start();

		ManualResetEvent stop = new ManualResetEvent(false);
		Console.CancelKeyPress += (s, e) => { e.Cancel = true; stop.Set(); };
		Thread keys = new Thread(() => {
			// No console input (end of input at once) leaves Ctrl-C as the only way to stop.
			if (Console.ReadLine() != null) stop.Set();
		});
		keys.IsBackground = true;
		keys.Start();

		stop.WaitOne();
		listener.Stop();
		return 0;
	}

	static void Answer(HttpListenerContext ctx, string folder)
	{
		HttpListenerResponse res = ctx.Response;
		string id = ctx.Request.QueryString["id"];
		string file = null;
		if (ctx.Request.Url.AbsolutePath == "/document/export" && !string.IsNullOrEmpty(id)
			&& id.IndexOfAny(Path.GetInvalidFileNameChars()) < 0 && !id.StartsWith("."))
			file = Path.Combine(folder, id + ".txt");

		byte[] body;
		if (file != null && File.Exists(file)) {
			body = File.ReadAllBytes(file);
			res.StatusCode = 200;
		}
		else {
			body = Encoding.UTF8.GetBytes("Not found\n");
			res.StatusCode = 404;
		}
		res.Headers["Date"] = DateTime.UtcNow.ToString("r");
		res.ContentType = "text/plain; charset=utf-8";
		res.ContentLength64 = body.Length;
		try {
			res.OutputStream.Write(body, 0, body.Length);
			res.Close();
		}
		catch (Exception) {
			// The client went away.
		}
		Console.WriteLine(res.StatusCode + " " + ctx.Request.Url.PathAndQuery);
	}
}
