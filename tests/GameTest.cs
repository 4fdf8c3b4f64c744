using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts as a new player on a fresh engine, with the host's scene builders.
/// </summary>
public abstract class GameTest
{
	protected GameTest()
	{
		Environment.SetEnvironmentVariable("PLAYERPREFS", Path.Combine(Path.GetTempPath(), "game-tests-prefs.txt"));
		Host.Reset();
		PlayerPrefs.DeleteAll();
		typeof(GameManager).GetField("_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
		UnityEngine.Random.InitState(7);
		Scenes.Install();
	}

	protected static GameManager GM { get { return GameManager.Instance(); } }

	/// <summary>
	/// Loads a scene and steps one frame, so every Start has run.
	/// </summary>
	protected static void Load(int pScene)
	{
		Host.LoadScene(pScene);
		Host.Step();
	}

	protected static void Run(params string[] pLines)
	{
		foreach (string line in pLines) Program.Run(line);
	}

	/// <summary>
	/// What an action prints to the console.
	/// </summary>
	protected static string Out(Action pAction)
	{
		TextWriter old = Console.Out;
		StringWriter w = new StringWriter();
		Console.SetOut(w);
		try { pAction(); } finally { Console.SetOut(old); }
		return w.ToString();
	}

	/// <summary>
	/// What the host's show command prints.
	/// </summary>
	protected static string Show() { return Out(Program.Show); }

	protected static bool Printed(string pLine) { return Host.output.Contains(pLine); }
}
