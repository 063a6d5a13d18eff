// The start: loads the Menu scene, runs frames and takes typed commands from standard input.
using System;
using System.Globalization;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
	public static void Main()
	{
		Scenes.Register();
		Application.LoadLevel("Menu");
		EngineHost.Frame();
		string line;
		while (!EngineHost.QuitRequested && (line = Console.ReadLine()) != null) {
			string answer = Execute(line);
			if (answer.Length > 0)
				Console.WriteLine(answer);
		}
		// Quitting is the app leaving the screen, then its objects being destroyed, as on the
		// device: OnApplicationPause and OnDestroy save what they keep.
		EngineHost.Pause();
		EngineHost.Reset();
	}

	/// <summary>
	/// Runs one typed command: click PATH, key KEYCODE, tap [SECONDS], wait SECONDS or show.
	/// </summary>
	public static string Execute(string line)
	{
		string[] words = line.Trim().Split(new[] { ' ' }, 2);
		string arg = words.Length > 1 ? words[1].Trim() : "";
		switch (words[0]) {
		case "click":
			GameObject target = EngineHost.Find(arg);
			if (target == null)
				return "no active object " + arg;
			bool clicked = EngineHost.Click(target);
			EngineHost.Frame();
			return clicked ? "" : "not clickable: " + arg;
		case "key":
			KeyCode key;
			if (!Enum.TryParse(arg, true, out key))
				return "no key " + arg;
			EngineHost.Key(key);
			EngineHost.Frame();
			EngineHost.Frame();
			return "";
		case "tap":
			float hold = 0;
			if (arg.Length > 0 && !float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out hold))
				return "tap takes seconds";
			EngineHost.Tap(hold);
			EngineHost.Frame();
			EngineHost.Run(hold);
			EngineHost.Frame();
			return "";
		case "wait":
			float seconds;
			if (!float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out seconds))
				return "wait takes seconds";
			EngineHost.Run(seconds);
			return "";
		case "show":
			StringBuilder text = new StringBuilder();
			GameObject root = GameObject.Find("UIRoot");
			if (root != null)
				Show(root.transform, 0, text);
			return text.ToString().TrimEnd();
		case "":
			return "";
		}
		return "commands: click PATH, key KEYCODE, tap [SECONDS], wait SECONDS, show";
	}

	static void Show(Transform node, int depth, StringBuilder text)
	{
		if (!node.gameObject.activeInHierarchy)
			return;
		text.Append(' ', depth * 2).Append(node.name);
		Text label = node.GetComponent<Text>();
		UILabel widget = node.GetComponent<UILabel>();
		if (label != null)
			text.Append(": ").Append(label.text);
		else if (widget != null)
			text.Append(": ").Append(widget.text);
		Button button = node.GetComponent<Button>();
		if (button != null && !button.interactable)
			text.Append(" (disabled)");
		text.AppendLine();
		foreach (Transform child in node)
			Show(child, depth + 1, text);
	}
}
