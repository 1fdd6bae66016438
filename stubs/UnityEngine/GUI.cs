// Stand-in for the engine's immediate-mode GUI (UnityEngine): nothing is drawn; each GUI pass
// keeps what it drew (kind, rect, text) for the host to print, and GUI.Button returns true once,
// in the next pass, for a click that the host queued on its caption or position.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	[Serializable]
	public class GUIStyleState
	{
		public Texture2D background;
		public Color textColor = Color.black;
	}

	[Serializable]
	public class GUIStyle
	{
		public int fontSize;
		public Font font;
		public TextAnchor alignment;
		public GUIStyleState normal = new GUIStyleState();
		public GUIStyleState active = new GUIStyleState();
		public GUIStyleState hover = new GUIStyleState();
		public Vector2 contentOffset;

		public static GUIStyle none { get { return new GUIStyle(); } }

		/// <summary>Lines of text times the line height, with text wrapped to width.</summary>
		public float CalcHeight(GUIContent content, float width)
		{
			float lineHeight = (fontSize > 0 ? fontSize : 13) * 1.2f;
			int perLine = Math.Max(1, (int)(width / ((fontSize > 0 ? fontSize : 13) * 0.6f)));
			int lines = 0;
			foreach (string line in (content.text ?? string.Empty).Split('\n')) lines += 1 + line.Length / perLine;
			return lines * lineHeight;
		}
	}

	public class GUISkin : Object
	{
		public Font font;
		public GUIStyle box = new GUIStyle();
		public GUIStyle button = new GUIStyle();
		public GUIStyle label = new GUIStyle();
	}

	public class GUIContent
	{
		public string text;
		public Texture image;
		public GUIContent(string text) { this.text = text; }
		public GUIContent(string text, Texture image) { this.text = text; this.image = image; }
	}

	public static class GUI
	{
		static GUISkin current;
		static GUISkin defaultSkin;
		public static Color color = Color.white;
		public static int depth;
		public static Matrix4x4 matrix;

		/// <summary>Setting null gives back the default skin.</summary>
		public static GUISkin skin
		{
			get { return current ?? (current = defaultSkin ?? (defaultSkin = new GUISkin())); }
			set { current = value; }
		}

		internal static void Reset()
		{
			current = null;
			defaultSkin = null;
			color = Color.white;
			depth = 0;
		}

		internal static void BeginPass()
		{
			current = null;
			color = Color.white;
		}

		static void Record(string kind, Rect rect, string text)
		{
			Engine.guiPass.Add(new GUIDraw { kind = kind, rect = rect, text = text });
		}

		static bool Clicked(Rect rect, string text)
		{
			for (int i = 0; i < Engine.clicks.Count; i++)
			{
				KeyValuePair<string, Vector2?> c = Engine.clicks[i];
				if ((c.Key != null && c.Key == text) || (c.Value.HasValue && rect.Contains(c.Value.Value)))
				{
					Engine.clicks.RemoveAt(i);
					return true;
				}
			}
			return false;
		}

		public static void Label(Rect position, string text) { Record("label", position, text); }
		public static void Label(Rect position, string text, GUIStyle style) { Record("label", position, text); }
		public static void Box(Rect position, string text) { Record("box", position, text); }
		public static void Box(Rect position, GUIContent content) { Record("box", position, content.text); }
		public static void DrawTexture(Rect position, Texture image) { Record("texture", position, null); }
		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode) { Record("texture", position, null); }

		public static bool Button(Rect position, string text)
		{
			Record("button", position, text);
			return Clicked(position, text);
		}

		public static bool Button(Rect position, GUIContent content, GUIStyle style) { return Button(position, content.text); }

		/// <summary>A click queued on the slider's rect sets it to the click's value.</summary>
		public static float HorizontalSlider(Rect position, float value, float leftValue, float rightValue, GUIStyle slider, GUIStyle thumb)
		{
			Record("slider", position, null);
			return Clicked(position, null) ? Mathf.Clamp(Engine.slideValue, leftValue, rightValue) : value;
		}

		public static Vector2 BeginScrollView(Rect position, Vector2 scrollPosition, Rect viewRect, GUIStyle horizontalScrollbar, GUIStyle verticalScrollbar)
		{
			return scrollPosition;
		}

		public static void EndScrollView(bool handleScrollWheel = true) { }
	}
}
