using System;
using System.IO;
using UnityEngine;
using Xunit;

// The scripts share statics and the console: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the game as the example does: a fresh engine, a new player's PlayerPrefs file,
/// MenusScene loaded. It fails if a script threw on the way.
/// </summary>
public abstract class GameTest : IDisposable
{
	readonly StringWriter output = new StringWriter();
	readonly TextWriter console = Console.Out;
	readonly string prefsFile = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".prefs");

	protected GameTest()
	{
		Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", prefsFile);
		Console.SetOut(output);
		HUDMenuEventListner.leftindi = HUDMenuEventListner.rightindi = false;
		Host.Start();
	}

	public void Dispose()
	{
		Console.SetOut(console);
		File.Delete(prefsFile);
		Assert.Empty(Engine.errors);
	}

	/// <summary>What was printed since the last call.</summary>
	protected string Printed()
	{
		string text = output.ToString();
		output.GetStringBuilder().Clear();
		return text;
	}

	protected static void Tap(params string[] lines)
	{
		foreach (string line in lines)
			Host.Run(line);
	}

	/// <summary>Quits (the device keeps its storage) and launches again.</summary>
	protected void Restart()
	{
		PlayerPrefs.Save();
		Host.Start();
	}

	protected static GameManager Game { get { return GameManager.Instance; } }
	protected static GameManager.GameState State { get { return Game.GetCurrentGameState(); } }
	protected static bool Shown(string name) { return GameObject.Find(name) != null; }
	protected static T Find<T>(string name) where T : Component { return GameObject.Find(name).GetComponentInChildren<T>(); }
	protected static string Text(string name) { return Find<UILabel>(name).text; }

	/// <summary>A child of an active object, active or not.</summary>
	protected static GameObject Child(string parent, string name)
	{
		Transform t = GameObject.Find(parent).transform;
		for (int i = 0; i < t.childCount; i++)
			if (t.GetChild(i).name == name)
				return t.GetChild(i).gameObject;
		return null;
	}

	/// <summary>From the main menu into a level of the current episode, the tutorial up.</summary>
	protected static HUDMenuEventListner EnterLevel(int level)
	{
		Tap("Menus Play", "Menus NormalModeClicked", level + " OnClick", "wait 1");
		return Find<HUDMenuEventListner>("Hud");
	}

	/// <summary>Into a level with the tutorial dismissed, so the clock runs.</summary>
	protected static HUDMenuEventListner PlayLevel(int level)
	{
		HUDMenuEventListner hud = EnterLevel(level);
		Tap("Hud OnClickOKTutorial");
		return hud;
	}
}
