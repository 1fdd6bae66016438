// Stand-in for the engine's runtime services (UnityEngine): time, input, screen, application,
// scene loading, logging, PlayerPrefs, Resources and the engine's attributes and enums.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public static class Time
	{
		internal static bool inFixedStep;
		static float frameDelta;
		public static float timeScale = 1f;
		public static float time;
		public static float timeSinceLevelLoad;
		public static float fixedDeltaTime = Engine.FrameTime;
		/// <summary>Scaled frame time; inside FixedUpdate, the fixed step.</summary>
		public static float deltaTime { get { return inFixedStep ? fixedDeltaTime : frameDelta; } }

		internal static void BeginFrame()
		{
			// Each frame advances by the fixed FrameTime times timeScale rather than by measured
			// wall-clock time as in the engine, so with timeScale 1, n frames add n times
			// FrameTime to time.
			frameDelta = Engine.FrameTime * timeScale;
			time += frameDelta;
			timeSinceLevelLoad += frameDelta;
		}

		internal static void Reset()
		{
			timeScale = 1f;
			time = 0f;
			timeSinceLevelLoad = 0f;
			frameDelta = 0f;
			inFixedStep = false;
		}
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public int fingerId;
		public Vector2 position;
		public Vector2 deltaPosition;
		public TouchPhase phase;
	}

	/// <summary>
	/// The members count up from None = 0, so their int values are not the engine's key codes,
	/// where Space is 32 and A is 97.
	/// </summary>
	public enum KeyCode
	{
		None, Escape, Space, Return, Backspace, Tab,
		A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z
	}

	public static class Input
	{
		/// <summary>True in the one frame after the host pressed the key.</summary>
		public static bool GetKeyDown(KeyCode key) { return Engine.keysDown.Contains(key); }
		public static Touch[] touches { get { return (Touch[])Engine.touches.Clone(); } }
		public static int touchCount { get { return Engine.touches.Length; } }
	}

	public static class Screen
	{
		/// <summary>
		/// These are fixed values that the host may overwrite, while the engine reports the real
		/// window size.
		/// </summary>
		public static int width = 1024;
		public static int height = 768;
	}

	public enum RuntimePlatform { OSXEditor, OSXPlayer, WindowsPlayer, WindowsEditor, IPhonePlayer, Android, LinuxPlayer, LinuxEditor }

	public static class Application
	{
		public static string loadedLevelName = string.Empty;
		public static int loadedLevel = -1;
		/// <summary>
		/// This is LinuxPlayer whatever system the program runs on, unlike the engine, which
		/// reports the platform it is running on.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
		/// <summary>Loads at the end of the frame.</summary>
		public static void LoadLevel(string name) { Engine.LoadLevel(name); }
		public static void LoadLevel(int index) { Engine.LoadLevel(index); }
		public static void Quit() { Engine.quitRequested = true; }
		/// <summary>There is no browser: the address is printed.</summary>
		public static void OpenURL(string url) { Console.WriteLine("Open URL: " + url); }
	}

	public static class SystemInfo
	{
		public static string deviceModel { get { return "Desktop"; } }
		public static string deviceUniqueIdentifier { get { return Environment.MachineName; } }
		public static string operatingSystem { get { return System.Runtime.InteropServices.RuntimeInformation.OSDescription; } }
	}

	public static class Debug
	{
		/// <summary>Errors and exceptions logged since the last Engine.Reset.</summary>
		public static int errorCount;
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
		public static void LogWarningFormat(string format, params object[] args) { LogWarning(string.Format(format, args)); }
		public static void LogError(object message) { errorCount++; Console.WriteLine("Error: " + message); }
		public static void LogException(Exception e) { errorCount++; Console.WriteLine("Exception: " + e); }
		/// <summary>There is no renderer: nothing is drawn.</summary>
		public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration) { }
	}

	/// <summary>There is no renderer: nothing is drawn.</summary>
	public static class Gizmos
	{
		public static Color color;
		public static void DrawSphere(Vector3 center, float radius) { }
	}

	/// <summary>Kept in memory, loaded from a file at start and written to it by Save().</summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, object> values = new Dictionary<string, object>();
		static string file;

		/// <summary>Reads the saved values from path (none when it is null or missing) and saves there.</summary>
		public static void Load(string path)
		{
			file = path;
			values = new Dictionary<string, object>();
			if (path == null || !File.Exists(path)) return;
			foreach (KeyValuePair<string, JsonElement> e in JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(path)))
			{
				string kind = e.Value[0].GetString();
				JsonElement v = e.Value[1];
				values[e.Key] = kind == "int" ? (object)v.GetInt32() : kind == "float" ? (object)v.GetSingle() : v.GetString();
			}
		}

		public static void Save()
		{
			if (file == null) return;
			Dictionary<string, object[]> saved = new Dictionary<string, object[]>();
			foreach (KeyValuePair<string, object> e in values)
			{
				saved[e.Key] = new object[] { e.Value is int ? "int" : e.Value is float ? "float" : "string", e.Value };
			}
			File.WriteAllText(file, JsonSerializer.Serialize(saved));
		}

		public static bool HasKey(string key) { return values.ContainsKey(key); }
		public static void DeleteAll() { values.Clear(); }
		public static void SetInt(string key, int value) { values[key] = value; }
		public static void SetFloat(string key, float value) { values[key] = value; }
		public static void SetString(string key, string value) { values[key] = value; }
		public static int GetInt(string key, int defaultValue = 0)
		{
			object v;
			return values.TryGetValue(key, out v) && v is int ? (int)v : defaultValue;
		}
		public static float GetFloat(string key, float defaultValue = 0f)
		{
			object v;
			return values.TryGetValue(key, out v) && v is float ? (float)v : defaultValue;
		}
		public static string GetString(string key, string defaultValue = "")
		{
			object v;
			return values.TryGetValue(key, out v) && v is string ? (string)v : defaultValue;
		}
	}

	public class TextAsset : Object
	{
		public string text = string.Empty;
	}

	public static class Resources
	{
		public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }

		/// <summary>
		/// An asset the host registered under that name, or a TextAsset read from the file of that
		/// name in the output's Resources folder; null otherwise, as for a missing asset.
		/// </summary>
		public static Object Load(string path, Type type)
		{
			Object asset = Engine.FindAsset(path);
			GameObject go = asset as GameObject;
			if (go != null && typeof(Component).IsAssignableFrom(type)) return go.GetComponent(type);
			if (asset != null && type.IsInstanceOfType(asset)) return asset;
			if (!type.IsAssignableFrom(typeof(TextAsset))) return null;
			string folder = Path.Combine(AppContext.BaseDirectory, "Resources");
			if (!Directory.Exists(folder)) return null;
			// Only files directly in the folder are listed, so a path that names a subfolder never
			// matches, whereas the engine's Resources.Load accepts such paths.
			foreach (string f in Directory.GetFiles(folder))
			{
				if (Path.GetFileName(f) == path || Path.GetFileNameWithoutExtension(f) == path)
				{
					TextAsset text = new TextAsset();
					text.name = path;
					text.text = File.ReadAllText(f);
					return text;
				}
			}
			return null;
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class TooltipAttribute : Attribute
	{
		/// <summary>
		/// The text is dropped here, while the engine's attribute keeps it in a tooltip field.
		/// </summary>
		public TooltipAttribute(string tooltip) { }
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ExecuteInEditMode : Attribute { }

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		internal Type m_Type0;
		public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
	}

	public enum ScaleMode { StretchToFill, ScaleAndCrop, ScaleToFit }

	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
}
