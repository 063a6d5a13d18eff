using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from a fresh engine with a prefs folder of its own, and drives the game through the
/// host's scenes and typed commands.
/// </summary>
public abstract class GameTest : IDisposable
{
	static bool registered;

	protected GameTest()
	{
		Environment.SetEnvironmentVariable("GAME_DATA_DIR", Directory.CreateTempSubdirectory("game-test").FullName);
		EngineHost.Reset();
		if (!registered) {
			Scenes.Register();
			registered = true;
		}
	}

	public void Dispose()
	{
		EngineHost.Reset();
	}

	protected static string Do(string command)
	{
		return Program.Execute(command);
	}

	/// <summary>Loads the Menu scene and waits until the splash has handed over to the main menu.</summary>
	protected static void StartMenu()
	{
		Application.LoadLevel("Menu");
		Do("wait 7");
		Assert.NotNull(Find("UIRoot/MainMenu(Clone)"));
	}

	/// <summary>From the main menu, plays level 1 of Scene3 and waits for the tutorial's intro box.</summary>
	protected static void StartRun()
	{
		StartMenu();
		Do("click UIRoot/MainMenu(Clone)/Play");
		Do("wait 0.5");
	}

	protected static GameObject Find(string path)
	{
		return EngineHost.Find(path);
	}

	protected static T Get<T>(string path) where T : Component
	{
		return Find(path).GetComponent<T>();
	}
}
