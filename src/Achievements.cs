/*
 * Keeps the game's achievement and leaderboard tables and its lifetime kill statistics, and passes
 * unlocks and scores to Google Play Games through PlayGameServices. The first instance becomes a
 * persistent singleton in Awake. It loads the stats from PlayerPrefs and the unlock flag of each
 * achievement, subscribes to authentication events, and tries a silent sign-in if the stored auto
 * sign-in flag is set. Lookups, Load and Save read through instance, so that Awake must have run
 * first. Save writes the stats and flags back, and OnDestroy calls it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Prime31;
using UnityEngine;

public class Achievements : MonoBehaviour
{
	public static bool Unlock(string name)
	{
		// FirstOrDefault returns a default struct when no entry matches, so a name that differs
		// from the requested one marks a miss.
		Achievements.AchievementData achievement = Achievements.GetAchievement(name);
		if (!(achievement.name == name))
		{
			UnityEngine.Debug.LogWarningFormat("No achievement data with the name {0} found.", new object[] { name });
			return false;
		}
		bool result = achievement.Unlock();
		// AchievementData is a struct, so Unlock changed only the local copy; writing the copy
		// back into the list keeps the new unlocked flag for later lookups and for Save.
		int index = Achievements.instance.achievements.FindIndex((Achievements.AchievementData data) => data.name == name);
		if (index >= 0)
		{
			Achievements.instance.achievements[index] = achievement;
		}
		return result;
	}

	public static bool ReportScore(string name, long value)
	{
		Achievements.LeaderboardData leaderboard = Achievements.GetLeaderboard(name);
		if (!(leaderboard.name == name))
		{
			UnityEngine.Debug.LogWarningFormat("No leaderboard data with the name {0} found.", new object[] { name });
			return false;
		}
		// Returns false for an unknown name or when nobody is signed in; true only means the score
		// was handed to submitScore.
		return leaderboard.ReportScore(value);
	}

	public static Achievements.AchievementData GetAchievement(string name)
	{
		// Linear search where the first entry with a matching name wins; with no match it yields a
		// default struct with null fields, which callers detect by comparing names.
		return (
			from data in Achievements.instance.achievements
			where data.name == name
			select data).FirstOrDefault<Achievements.AchievementData>();
	}

	public static Achievements.LeaderboardData GetLeaderboard(string name)
	{
		return (
			from data in Achievements.instance.leaderBoards
			where data.name == name
			select data).FirstOrDefault<Achievements.LeaderboardData>();
	}

	public static void Load()
	{
		// Starting from a fresh tracker means every counter stays zero when no saved stats exist
		// or the parsed value is not a JsonObject.
		Achievements.data = new Achievements.TrackerPersistent();
		if (PlayerPrefs.HasKey("persistentStats"))
		{
			JsonObject stats = Json.Parse(PlayerPrefs.GetString("persistentStats")) as JsonObject;
			if (stats != null)
			{
				UnityEngine.Debug.Log(string.Concat("Loaded existing stats: ", stats.PrettyPrint()));
				Json.ReflectInto(stats, Achievements.data);
			}
		}
		// Each struct is copied out, has its flag read from PlayerPrefs, then stored back; calling
		// Init straight on the list indexer would change only a temporary copy.
		for (int i = 0; i < Achievements.instance.achievements.Count; i++)
		{
			Achievements.AchievementData achievement = Achievements.instance.achievements[i];
			achievement.Init();
			Achievements.instance.achievements[i] = achievement;
		}
	}

	public static void OnAchievementUnlockSuccess(string id, bool newUnlock)
	{
	}

	public static void OnAuthenticationSuccess(string id)
	{
	}

	public static void OnAutoAuthenticationFailed(string id)
	{
		// Awake subscribes this only when it tries a silent sign-in. A failure turns auto sign-in
		// off for later launches, and the handler unsubscribes itself so it runs once per attempt.
		Achievements.automaticallySignIn = false;
		GPGManager.authenticationFailedEvent -= Achievements.OnAutoAuthenticationFailed;
	}

	public void OnDestroy()
	{
		Achievements.Save();
	}

	public static void Save()
	{
		// The whole stats object goes out as one JSON string. Each achievement flag goes under its
		// own key, and PlayerPrefs.Save flushes everything at the end.
		PlayerPrefs.SetString("persistentStats", Json.Reflect(Achievements.data).ToString());
		foreach (Achievements.AchievementData achievement in Achievements.instance.achievements)
		{
			achievement.Save();
		}
		PlayerPrefs.Save();
	}

	public static void ShowLeaderboard(string name)
	{
		if (Achievements.signedIn)
		{
			PlayGameServices.showLeaderboard(Achievements.GetLeaderboard(name).gooPlayID);
		}
	}

	public static void ShowLeaderboards()
	{
		if (Achievements.signedIn)
		{
			PlayGameServices.showLeaderboards();
		}
	}

	public void Awake()
	{
		// Only the first instance survives scene loads; any later copy destroys itself, so Load
		// and the event subscriptions happen once.
		if (Achievements.instance == null)
		{
			Achievements.instance = this;
			UnityEngine.Object.DontDestroyOnLoad(base.gameObject);
			// Load has to come after instance is set, because it reads instance.achievements.
			Achievements.Load();
			GPGManager.authenticationSucceededEvent += Achievements.OnAuthenticationSuccess;
			if (Achievements.automaticallySignIn)
			{
				GPGManager.authenticationFailedEvent += Achievements.OnAutoAuthenticationFailed;
				PlayGameServices.attemptSilentAuthentication();
			}
			GPGManager.unlockAchievementSucceededEvent += Achievements.OnAchievementUnlockSuccess;
			return;
		}
		UnityEngine.Object.Destroy(base.gameObject);
	}

	public static void FishKill(string horn, string fish)
	{
		// Needs data from Load. Every call counts toward totalKills, plus at most one weapon
		// counter chosen by horn and at most one size counter chosen by fish. Unmatched strings
		// add only to the total; e.g. FishKill("Saw", "medium") raises totalKills, buzzSawKills
		// and mediumKills.
		Achievements.data.totalKills++;
		// Horn strings are compared with HornType member names via ToString, except the two
		// plain-string cases further down.
		if (horn == HornType.Katana.ToString())
		{
			Achievements.data.katanaKills++;
		}
		else if (horn == HornType.SuperKatana.ToString())
		{
			Achievements.data.superKatanaKills++;
		}
		else if (horn == HornType.Skewer.ToString())
		{
			Achievements.data.skewerKills++;
		}
		else if (horn == HornType.Saw.ToString())
		{
			Achievements.data.buzzSawKills++;
		}
		else if (horn == HornType.Explosive.ToString())
		{
			Achievements.data.explosiveKills++;
		}
		else if (horn == HornType.Gun.ToString())
		{
			Achievements.data.gunKills++;
		}
		else if (horn == "wreckingball")
		{
			Achievements.data.wreckingFishKills++;
		}
		else if (horn == "bullet")
		{
			Achievements.data.bulletKills++;
		}
		if (fish == "small")
		{
			Achievements.data.smallKills++;
			return;
		}
		if (fish == "medium")
		{
			Achievements.data.mediumKills++;
			return;
		}
		if (fish == "large")
		{
			Achievements.data.largeKills++;
			return;
		}
		if (fish == "zigzag")
		{
			Achievements.data.zigzagKills++;
			return;
		}
		if (fish == "seahorse")
		{
			Achievements.data.seahorseKills++;
			return;
		}
		if (fish != "gunfish")
		{
			return;
		}
		Achievements.data.gunfishKills++;
	}

	public static bool signedIn
	{
		get
		{
			// Queried from the service on every read; nothing is cached here.
			return PlayGameServices.isSignedIn();
		}
	}

	public static bool signInRefused
	{
		get
		{
			// Stored as 1 or 0 under GPGS_LoginRefused; a missing key reads as false.
			if (PlayerPrefs.HasKey("GPGS_LoginRefused"))
			{
				return PlayerPrefs.GetInt("GPGS_LoginRefused") > 0;
			}
			return false;
		}
		set
		{
			PlayerPrefs.SetInt("GPGS_LoginRefused", (value ? 1 : 0));
		}
	}

	public static bool automaticallySignIn
	{
		get
		{
			// Same 1/0 encoding under GPGS_LoggedIn; Awake reads it to decide whether to attempt a
			// silent sign-in.
			if (PlayerPrefs.HasKey("GPGS_LoggedIn"))
			{
				return PlayerPrefs.GetInt("GPGS_LoggedIn") > 0;
			}
			return false;
		}
		set
		{
			PlayerPrefs.SetInt("GPGS_LoggedIn", (value ? 1 : 0));
		}
	}

	public static Achievements instance;

	/// <summary>
	/// Null until the first Load, then replaced on each Load.
	/// </summary>
	public static TrackerPersistent data;

	public static Tracker levelData;

	/// <summary>
	/// Unity serializes this list with the component, so its entries come from the scene object; at
	/// runtime only their unlocked flags change.
	/// </summary>
	public List<AchievementData> achievements = new List<AchievementData>();

	public List<LeaderboardData> leaderBoards = new List<LeaderboardData>();

	/// <summary>
	/// Lifetime counters, saved and loaded as a whole in one JSON string under persistentStats.
	/// </summary>
	public class TrackerPersistent
	{
		public int totalKills;

		public int smallKills;

		public int mediumKills;

		public int largeKills;

		public int zigzagKills;

		public int seahorseKills;

		public int gunfishKills;

		public int hitsTaken;

		public int katanaKills;

		public int superKatanaKills;

		public int buzzSawKills;

		public int explosiveKills;

		public int skewerKills;

		public int gunKills;

		public int gibsCut;

		public int wreckingFishKills;

		public int bulletKills;

		public int shieldUses;

		public int pointFishPoints;

		public int bulletsBlockedExplosive;

		public int bulletsBlockedSkewer;

		public int mineGunKills;

		public int mineWreckKills;

		public int mineSkewerKills;

		public int anchorSawKills;

		public int totalCredits;

		public long totalScore;

		public double totalDistanceTraveled;
	}

	public class Tracker
	{
		public int fishKills;
	}

	[Serializable]
	public struct AchievementData
	{
		[Tooltip("Global achievement name")]
		public string name;

		[Tooltip("ID for achievement on Google Play.")]
		public string gooPlayID;

		[Tooltip("ID for achievement on Game Center.")]
		public string gameCenterID;

		[Tooltip("ID for achievement on Steam.")]
		public string steamID;

		public bool unlocked;

		public void Init()
		{
			// The key is the achievement name plus _UNL, so entries with the same name share one
			// flag; a missing key reads as locked.
			this.unlocked = PlayerPrefs.HasKey(string.Concat(this.name, "_UNL")) && PlayerPrefs.GetInt(string.Concat(this.name, "_UNL")) > 0;
		}

		public void Save()
		{
			PlayerPrefs.SetInt(string.Concat(this.name, "_UNL"), (this.unlocked ? 1 : 0));
		}

		public bool Unlock()
		{
			// An entry that is already unlocked returns true without contacting the service again.
			if (this.unlocked)
			{
				return true;
			}
			// When nobody is signed in, unlocked stays false, so a later call can retry.
			if (!PlayGameServices.isSignedIn())
			{
				return false;
			}
			// The local flag is set as soon as the request is sent, without waiting for a result,
			// and reaches PlayerPrefs only on the next Save.
			PlayGameServices.unlockAchievement(this.gooPlayID, true);
			this.unlocked = true;
			return true;
		}
	}

	[Serializable]
	public struct LeaderboardData
	{
		[Tooltip("Global leaderboard name")]
		public string name;

		[Tooltip("ID for leaderboard on Google Play.")]
		public string gooPlayID;

		[Tooltip("ID for leaderboard on Game Center.")]
		public string gameCenterID;

		[Tooltip("ID for leaderboard on Steam.")]
		public string steamID;

		public bool ReportScore(long score)
		{
			// Only a signed-in player can submit. The score goes to the Google Play ID with an
			// empty third argument, and the method reports true without waiting for a result.
			if (!Achievements.signedIn)
			{
				return false;
			}
			PlayGameServices.submitScore(this.gooPlayID, score, string.Empty);
			return true;
		}
	}
}
