/*
 * Test helpers that rebuild the engine and reset script statics between tests, then load the start
 * menu and let its first frames run. Statics are written by reflection, private ones included,
 * because they outlive scene loads and would leak between tests. Parallel tests are disabled for
 * the same reason. Restart mimics quitting and relaunching by saving PlayerPrefs to a temp file,
 * resetting, and loading from it. Press, Text and Showing find active objects by name, and Click
 * drives OnGUI buttons by caption.
 */
using System;
using System.Reflection;
using Prime31;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts each test from a fresh engine and fresh script statics, as a new run would.</summary>
public static class Support
{
	public static void Fresh()
	{
		Engine.Reset();
		PlayGameServices.Reset();
		// Each static gets the value a new run starts with, so no test sees state left by the one
		// before.
		Set(typeof(Daemon), "_credits", -1);
		Set(typeof(Daemon), "currentLevel", -1);
		Set(typeof(Daemon), "sensitivity", 0.5f);
		Set(typeof(Daemon), "volume", 1f);
		Set(typeof(Daemon), "LoadToMenu", string.Empty);
		Set(typeof(Game), "restarting", false);
		Set(typeof(Game), "playCount", 0);
		Set(typeof(Game), "paused", false);
		Set(typeof(Character), "hornType", HornType.Katana);
		Set(typeof(Character), "hornUpgrade", null);
		Set(typeof(PilotFish), "fishMultiplier", 1f);
		Set(typeof(PilotFish), "pointsJustEarned", 0f);
		Set(typeof(Target), "pointDisplayPrefab", null);
		Set(typeof(PrefabPreloader), "cached", false);
		Set(typeof(UpgradeDescriptionPanel), "target", null);
		Set(typeof(UpgradeDescriptionPanel), "targetLevel", -1);
		Scenes.Register();
	}

	static void Set(Type type, string field, object value)
	{
		// The Public and NonPublic flags reach private statics; a misspelt field name makes
		// GetField return null and SetValue throw.
		type.GetField(field, BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic).SetValue(null, value);
	}

	/// <summary>A fresh start of the example: StartMenu loaded and started, on the main menu.</summary>
	public static void StartMenu(Action setup = null)
	{
		Fresh();
		// The setup runs after the reset but before the menu loads, so values it saves are read on
		// start.
		if (setup != null) setup();
		Application.LoadLevel(0);
		Engine.Frames(3);
	}

	/// <summary>Quits as the example does and starts again from the saved progress.</summary>
	public static void Restart()
	{
		string file = System.IO.Path.GetTempFileName();
		// Quitting comes first so anything written on quit is part of the save.
		Engine.ApplicationQuit();
		Save(file);
		PlayerPrefs.Load(null); // the program has ended: nothing after this reaches the file
		Fresh();
		// The new run reads the saved values before the menu loads; the temp file is then removed.
		PlayerPrefs.Load(file);
		System.IO.File.Delete(file);
		Application.LoadLevel(0);
		Engine.Frames(3);
	}

	static void Save(string file)
	{
		// Points the private file field at the temp path so Save writes there.
		typeof(PlayerPrefs).GetField("file", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, file);
		PlayerPrefs.Save();
	}

	/// <summary>What the action prints.</summary>
	public static string Output(Action action)
	{
		System.IO.TextWriter console = Console.Out;
		System.IO.StringWriter captured = new System.IO.StringWriter();
		Console.SetOut(captured);
		try { action(); }
		finally { Console.SetOut(console); }
		return captured.ToString();
	}

	public static void Press(string name)
	{
		GameObject go = Engine.FindActive(name);
		Assert.True(go != null, "no active " + name);
		Button button = go.GetComponent<Button>();
		// A disabled button fails the test here, since onClick.Invoke fires whatever the
		// interactable flag says.
		Assert.True(button.interactable, name + " is not interactable");
		button.onClick.Invoke();
	}

	public static string Text(string name)
	{
		return Engine.FindActive(name).GetComponent<Text>().text;
	}

	public static bool Showing(string name) { return Engine.FindActive(name) != null; }

	public static bool Drawn(string kind, string text)
	{
		return Engine.LastGUI.Exists(d => d.kind == kind && d.text == text);
	}

	public static void Click(string caption)
	{
		Assert.True(Drawn("button", caption), "no button " + caption);
		// One frame follows so the click is handled.
		Engine.Click(caption);
		Engine.Frame();
	}
}
