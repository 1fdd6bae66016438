using System;
using UnityEngine;

/// <summary>
/// GUI helpers for a 1024x768 layout shown in a 4:3 area centred on the real screen: x and width
/// scale to the 4:3 area, y and height to the screen height.
/// </summary>
public class BGUI
{
	/// <summary>Pixel width of the 4:3 area, Screen.height * 4 / 3.</summary>
	public static float width43;

	private static float heightRatio;

	static BGUI()
	{
		RecalculateGUIRatio();
	}

	public static void RecalculateGUIRatio()
	{
		width43 = Screen.height * 4f / 3f;
		heightRatio = Screen.height / 768f;
	}

	/// <summary>
	/// Example: on a 1366x768 screen the 4:3 area starts at 171, so (-171, 0, 1366, 768) fills the
	/// whole screen.
	/// </summary>
	public static Rect Normalize(Rect r)
	{
		float left = (Screen.width - width43) / 2f;
		return new Rect(left + r.x / 1024f * width43, r.y * heightRatio, r.width / 1024f * width43, r.height * heightRatio);
	}

	/// <summary>
	/// Position scaled to the whole screen, size scaled by the height only, so the shape stays.
	/// </summary>
	public static Rect SizeKeepAspectAndPosition(Rect r)
	{
		return new Rect(r.x / 1024f * Screen.width, r.y / 768f * Screen.height, r.width * heightRatio, r.height * heightRatio);
	}

	/// <summary>Font size is given for a 768-pixel-high screen.</summary>
	public static void SizeFont(GUIStyle style, float size)
	{
		style.fontSize = (int)Mathf.Round(size / 768f * Screen.height);
	}

	public static void SizeFonts(GUISkin skin, float size)
	{
		SizeFont(skin.box, size);
		SizeFont(skin.button, size);
		SizeFont(skin.label, size);
	}

	public static void Button(Rect r, string text, Action action)
	{
		if (GUI.Button(r, text))
		{
			action();
		}
	}
}

/// <summary>
/// The same helpers under another name.
/// </summary>
public class ELLEVEX : BGUI
{
}
