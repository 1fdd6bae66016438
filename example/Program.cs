// The program's start: does the engine's part. It registers the scenes, loads StartMenu, and
// plays it from commands typed one a line on standard input (see README.md).
using System;
using System.Globalization;
using System.IO;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Loads saved prefs, starts level 0, then feeds each typed line to Run until input ends, the game
/// asks to quit, or a line reads "quit"; prefs are written back on the way out.
/// </summary>
public static class Program
{
	public const string SaveFile = "playerprefs.json";

	public static void Main()
	{
		// Prefs are read from the working directory before any scene exists, so scene scripts see
		// saved values from their first frame.
		PlayerPrefs.Load(Path.Combine(Directory.GetCurrentDirectory(), SaveFile));
		// The scenes must be registered before level 0 is loaded by index on the next line.
		Scenes.Register();
		Application.LoadLevel(0);
		// Three frames run before the first command is read, so the first scene has stepped before
		// any input reaches it.
		Engine.Frames(3);
		string line;
		while (!Engine.quitRequested && (line = Console.ReadLine()) != null)
		{
			if (line.Trim() == "quit") break;
			Run(line);
		}
		// ApplicationQuit runs before PlayerPrefs.Save, so prefs written while quitting end up in
		// the file as well.
		Engine.ApplicationQuit();
		PlayerPrefs.Save();
	}

	/// <summary>Carries out one command; an unknown one, or a name not found, prints a line.</summary>
	public static void Run(string line)
	{
		// Splitting into at most two parts keeps the rest intact, so names with spaces survive:
		// "press Level Play" gives "press" and "Level Play".
		string[] words = line.Trim().Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) return;
		string rest = words.Length > 1 ? words[1].Trim() : string.Empty;
		float x, y;
		int count;
		KeyCode key;
		switch (words[0])
		{
			case "frames":
				// A bare "frames" runs one frame, "frames 10" runs ten, and a word that is not a
				// number gives 0.
				Engine.Frames(rest == string.Empty ? 1 : int.TryParse(rest, out count) ? count : 0);
				break;
			case "key":
				// Enum.TryParse is case-sensitive here, and it also accepts a numeric string as
				// the enum's value.
				if (Enum.TryParse(rest, out key)) Engine.PressKey(key);
				else Console.WriteLine("No key named " + rest);
				break;
			case "touch":
				string[] at = rest.Split(' ', StringSplitOptions.RemoveEmptyEntries);
				// Invariant culture means "1.5" parses the same under any system locale.
				if (at.Length == 2 && float.TryParse(at[0], NumberStyles.Float, CultureInfo.InvariantCulture, out x) && float.TryParse(at[1], NumberStyles.Float, CultureInfo.InvariantCulture, out y)) Engine.Touch(x, y);
				else Console.WriteLine("Usage: touch X Y");
				break;
			case "release":
				Engine.Release();
				break;
			case "press":
				GameObject go = Engine.FindActive(rest);
				Button button = go == null ? null : go.GetComponent<Button>();
				if (button == null) Console.WriteLine("No active button named " + rest);
				else if (!button.interactable) Console.WriteLine("Button " + rest + " is not interactable");
				else button.onClick.Invoke();
				break;
			case "slide":
				// The value comes after the last space, so a slider name may itself hold spaces:
				// "slide Volume 0.5" gives the name "Volume" and the value 0.5. With no space at
				// all, space is -1, sliderObject stays null, and the check below stops at slider
				// == null before any Substring call.
				int space = rest.LastIndexOf(' ');
				GameObject sliderObject = space < 0 ? null : Engine.FindActive(rest.Substring(0, space));
				Slider slider = sliderObject == null ? null : sliderObject.GetComponent<Slider>();
				if (slider == null || !float.TryParse(rest.Substring(space + 1), NumberStyles.Float, CultureInfo.InvariantCulture, out x)) Console.WriteLine("No active slider for: " + rest);
				else slider.value = x;
				break;
			case "click":
				// Matches only a draw of kind "button" from the last GUI pass whose caption equals
				// rest exactly.
				if (Engine.LastGUI.Exists(d => d.kind == "button" && d.text == rest)) Engine.Click(rest);
				else Console.WriteLine("No button on screen captioned " + rest);
				break;
			case "screen":
				Console.Write(Screen());
				break;
			default:
				Console.WriteLine("Unknown command: " + words[0]);
				break;
		}
	}

	/// <summary>Each active uGUI Text and TextMeshPro text, then what the last GUI pass drew with a text.</summary>
	public static string Screen()
	{
		System.Text.StringBuilder shown = new System.Text.StringBuilder();
		shown.AppendLine("-- screen: " + Application.loadedLevelName);
		foreach (GameObject go in Engine.LiveObjects())
		{
			// Objects inactive in the hierarchy are skipped; on active ones, the enabled flag of
			// each component is checked separately.
			if (!go.activeInHierarchy) continue;
			Text text = go.GetComponent<Text>();
			// Newlines become " | " so each text stays on one output line.
			if (text != null && text.enabled && text.text != string.Empty) shown.AppendLine("[text] " + text.text.Replace("\n", " | "));
			TextMeshPro tmp = go.GetComponent<TextMeshPro>();
			if (tmp != null && tmp.enabled && tmp.text != string.Empty) shown.AppendLine("[tmp] " + tmp.text.Replace("\n", " | "));
		}
		foreach (GUIDraw draw in Engine.LastGUI)
		{
			if (!string.IsNullOrEmpty(draw.text)) shown.AppendLine("[" + draw.kind + "] " + draw.text.Replace("\n", " | "));
		}
		return shown.ToString();
	}
}
