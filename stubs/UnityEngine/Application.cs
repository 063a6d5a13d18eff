// Stand-in for the Unity engine's Application, Debug and PlayerPrefs (kept in a file under persistentDataPath).
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Text.Json;

namespace UnityEngine
{
	/// <summary>
	/// Stands in for Unity's Application, Debug and PlayerPrefs in a console process. PlayerPrefs
	/// finds its file through Application.persistentDataPath and loads it on first use. Each setter
	/// first drops the key from both maps, so a key holds one type, then rewrites the file.
	/// </summary>
	public static class Application
	{
		public static int targetFrameRate { get; set; } = -1;
		/// <summary>Index of the loaded scene (registration order), -1 before the first load.</summary>
		public static int loadedLevel { get; internal set; } = -1;

		/// <summary>The setting GAME_DATA_DIR, or the folder game-data under the current directory; created if missing.</summary>
		public static string persistentDataPath
		{
			get {
				string dir = Environment.GetEnvironmentVariable("GAME_DATA_DIR");
				if (string.IsNullOrEmpty(dir)) dir = Path.Combine(Directory.GetCurrentDirectory(), "game-data");
				Directory.CreateDirectory(dir);
				return dir;
			}
		}

		public static void LoadLevel(string name) { Engine.LoadLevel(name); }
		public static void LoadLevel(int index) { Engine.LoadLevel(index); }

		/// <summary>
		/// Unity's Quit closes the running player; this stub only logs and sets a flag on
		/// EngineHost.
		/// </summary>
		public static void Quit()
		{
			Debug.Log("Application.Quit");
			EngineHost.QuitRequested = true;
		}

		/// <summary>No browser here: the address is logged.</summary>
		public static void OpenURL(string url) { Debug.Log("OpenURL " + url); }

		/// <summary>Writes a blank (black) screen-sized PNG, relative to persistentDataPath.</summary>
		public static void CaptureScreenshot(string filename)
		{
			string path = Path.Combine(persistentDataPath, filename);
			int w = Screen.width, h = Screen.height;
			MemoryStream raw = new MemoryStream();
			using (ZLibStream z = new ZLibStream(raw, CompressionLevel.Fastest, true)) {
				byte[] row = new byte[1 + w * 3];
				for (int y = 0; y < h; y++) z.Write(row, 0, row.Length);
			}
			MemoryStream png = new MemoryStream();
			png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
			byte[] header = new byte[13];
			Big(header, 0, (uint)w);
			Big(header, 4, (uint)h);
			header[8] = 8;
			header[9] = 2;
			Chunk(png, "IHDR", header);
			Chunk(png, "IDAT", raw.ToArray());
			Chunk(png, "IEND", new byte[0]);
			File.WriteAllBytes(path, png.ToArray());
		}

		static void Big(byte[] b, int at, uint v) { b[at] = (byte)(v >> 24); b[at + 1] = (byte)(v >> 16); b[at + 2] = (byte)(v >> 8); b[at + 3] = (byte)v; }

		static void Chunk(Stream s, string type, byte[] data)
		{
			byte[] b = new byte[12 + data.Length];
			Big(b, 0, (uint)data.Length);
			for (int i = 0; i < 4; i++) b[4 + i] = (byte)type[i];
			Array.Copy(data, 0, b, 8, data.Length);
			uint crc = 0xFFFFFFFF;
			for (int i = 4; i < 8 + data.Length; i++) {
				crc ^= b[i];
				for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
			}
			Big(b, 8 + data.Length, ~crc);
			s.Write(b, 0, b.Length);
		}
	}

	/// <summary>Writes to standard output.</summary>
	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogError(object message) { Console.WriteLine("Error: " + message); }
	}

	/// <summary>Saved in prefs.json under persistentDataPath, written on every change so nothing is lost.</summary>
	public static class PlayerPrefs
	{
		/// <summary>
		/// Unity's PlayerPrefs also stores floats; this stub keeps only ints and strings.
		/// </summary>
		class Store
		{
			public Dictionary<string, int> ints { get; set; } = new Dictionary<string, int>();
			public Dictionary<string, string> strings { get; set; } = new Dictionary<string, string>();
		}

		static Store store;

		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "prefs.json"); } }

		static Store Data { get { if (store == null) Load(); return store; } }

		internal static void Load()
		{
			store = File.Exists(FilePath) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(FilePath)) : new Store();
		}

		public static void Save() { File.WriteAllText(FilePath, JsonSerializer.Serialize(Data)); }

		static void Drop(string key) { Data.ints.Remove(key); Data.strings.Remove(key); }

		static void Set<T>(Dictionary<string, T> into, string key, T value)
		{
			Drop(key);
			into[key] = value;
			Save();
		}

		static T Get<T>(Dictionary<string, T> from, string key, T defaultValue)
		{
			T v;
			return from.TryGetValue(key, out v) ? v : defaultValue;
		}

		public static void SetInt(string key, int value) { Set(Data.ints, key, value); }
		public static void SetString(string key, string value) { Set(Data.strings, key, value); }
		public static int GetInt(string key, int defaultValue = 0) { return Get(Data.ints, key, defaultValue); }
		public static string GetString(string key, string defaultValue) { return Get(Data.strings, key, defaultValue); }
		public static void DeleteAll()
		{
			store = new Store();
			Save();
		}
	}
}
