// Stand-in for the Prime31 games-service plug-in (Prime31). Sign-in is not rebuilt: this plain
// stand-in signs in on the frame after it is asked, records and prints what it is sent, and hands
// JSON on to System.Text.Json.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Nodes;
using UnityEngine;

namespace Prime31
{
	/// <summary>Raises the service's answers, one frame after the request, as the plug-in's callbacks do.</summary>
	public class GPGManager : MonoBehaviour
	{
		public static event Action<string> authenticationSucceededEvent;
		public static event Action<string> authenticationFailedEvent;
		public static event Action<string, bool> unlockAchievementSucceededEvent;

		static GPGManager instance;
		static readonly List<Action> answers = new List<Action>();

		internal static void Answer(Action answer)
		{
			if (instance == null)
			{
				GameObject go = new GameObject("GPGManager");
				DontDestroyOnLoad(go);
				instance = go.AddComponent<GPGManager>();
			}
			answers.Add(answer);
		}

		internal static void Reset()
		{
			authenticationSucceededEvent = null;
			authenticationFailedEvent = null;
			unlockAchievementSucceededEvent = null;
			answers.Clear();
		}

		internal static void AuthenticationSucceeded(string id)
		{
			if (authenticationSucceededEvent != null) authenticationSucceededEvent(id);
		}

		internal static void AuthenticationFailed(string error)
		{
			if (authenticationFailedEvent != null) authenticationFailedEvent(error);
		}

		internal static void UnlockAchievementSucceeded(string id)
		{
			if (unlockAchievementSucceededEvent != null) unlockAchievementSucceededEvent(id, true);
		}

		void Update()
		{
			Action[] due = answers.ToArray();
			answers.Clear();
			foreach (Action answer in due) answer();
		}
	}

	public static class PlayGameServices
	{
		/// <summary>Only a test sets this: sign-in then fails.</summary>
		public static bool failSignIn;
		static bool signedIn;
		/// <summary>What was sent to the service, one line a call.</summary>
		public static readonly List<string> sent = new List<string>();

		/// <summary>Back to a signed-out service with nothing sent or listening; for tests.</summary>
		public static void Reset()
		{
			failSignIn = false;
			signedIn = false;
			sent.Clear();
			GPGManager.Reset();
		}

		public static bool isSignedIn() { return signedIn; }

		public static void authenticate() { SignIn(); }

		public static void attemptSilentAuthentication() { SignIn(); }

		static void SignIn()
		{
			GPGManager.Answer(() =>
			{
				signedIn = !failSignIn;
				Send("sign in " + (signedIn ? "succeeded" : "failed"));
				if (signedIn) GPGManager.AuthenticationSucceeded("player");
				else GPGManager.AuthenticationFailed("sign-in failed");
			});
		}

		public static void unlockAchievement(string achievementId, bool showsCompletionNotification)
		{
			Send("unlock achievement " + achievementId);
			GPGManager.UnlockAchievementSucceeded(achievementId);
		}

		public static void submitScore(string leaderboardId, long score, string scoreTag)
		{
			Send("submit score " + score + " to " + leaderboardId);
		}

		public static void showLeaderboard(string leaderboardId) { Send("show leaderboard " + leaderboardId); }

		public static void showLeaderboards() { Send("show leaderboards"); }

		static void Send(string line)
		{
			sent.Add(line);
			Console.WriteLine("Games service: " + line);
		}
	}

	/// <summary>A JSON object, held as a System.Text.Json node.</summary>
	public class JsonObject
	{
		internal readonly System.Text.Json.Nodes.JsonObject node;
		internal JsonObject(System.Text.Json.Nodes.JsonObject node) { this.node = node; }
		public override string ToString() { return node.ToJsonString(); }
		public string PrettyPrint() { return node.ToJsonString(new JsonSerializerOptions { WriteIndented = true }); }
	}

	public static class Json
	{
		/// <summary>A JsonObject for a JSON object; null for text that does not parse.</summary>
		public static object Parse(string json)
		{
			try
			{
				System.Text.Json.Nodes.JsonObject node = JsonNode.Parse(json) as System.Text.Json.Nodes.JsonObject;
				return node == null ? null : new JsonObject(node);
			}
			catch (JsonException)
			{
				return null;
			}
		}

		/// <summary>The public fields of obj as a JsonObject.</summary>
		public static JsonObject Reflect(object obj)
		{
			System.Text.Json.Nodes.JsonObject node = new System.Text.Json.Nodes.JsonObject();
			foreach (FieldInfo f in obj.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
			{
				node[f.Name] = JsonSerializer.SerializeToNode(f.GetValue(obj), f.FieldType);
			}
			return new JsonObject(node);
		}

		/// <summary>Sets the public fields of obj that the object names.</summary>
		public static void ReflectInto(JsonObject json, object obj)
		{
			foreach (FieldInfo f in obj.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
			{
				JsonNode value;
				if (json.node.TryGetPropertyValue(f.Name, out value) && value != null)
				{
					f.SetValue(obj, value.Deserialize(f.FieldType));
				}
			}
		}
	}
}
