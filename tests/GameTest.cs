using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The engine's state is static: one test at a time.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>Each test starts a new player at Home, as the example does, and plays it through its commands.</summary>
public abstract class GameTest
{
	protected GameTest ()
	{
		PlayerPrefs.DeleteAll ();
		LevelManager.isFromGamePlay = false;
		EngineHost.quit = false;
		Program.Start ();
	}

	protected static T Find<T> () where T : Component => Program.Find<T> ();
	protected static MainMenu Menu => Find<MainMenu> ();
	protected static LevelManager Level => LevelManager.StaticInstance;
	protected static string Scene => SceneManager.GetActiveScene ().name;
	protected static int Int (string key) => PlayerPrefs.GetInt (key);

	protected static void Run (params string[] commands)
	{
		foreach (var command in commands)
			Program.Run (command);
	}

	/// <summary>What the commands print.</summary>
	protected static string Output (params string[] commands)
	{
		var output = new StringWriter ();
		var console = Console.Out;
		Console.SetOut (output);
		try {
			Run (commands);
		} finally {
			Console.SetOut (console);
		}
		return output.ToString ();
	}

	/// <summary>Plays Arrival level id with car 0, unlocked up to it, from the level page.</summary>
	protected static void Drive (int id)
	{
		PlayerPrefs.SetInt ("ArrivalLevelNum", id + 1);
		Run ("MainMenu.ModetoLevelMenu", "LevelSelect.LoadLevel " + id);
	}

	protected static void Active (bool active, params GameObject[] objects) => Assert.All (objects, o => Assert.Equal (active, o.activeSelf));
}
