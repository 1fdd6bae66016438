/*
 * Holds the game-wide level and upgrade tables, cached credits and player settings in a persistent
 * singleton, and runs the play-button flow. LoadCurrentLevel picks the furthest unlocked level,
 * then SignInFlow either loads it or routes through Google Play sign-in first. DoGPGSignIn
 * subscribes one-shot handlers: success loads the level, while failure shows a panel and turns
 * auto sign-in off. ProceedToLoadLevel shows the loading panel, precaches prefabs and loads
 * LevelScene. Once StartMenu is loaded, Update opens the panel named in LoadToMenu.
 */
using Prime31;
using System;
using System.Diagnostics;
using UnityEngine;

public class Daemon : MonoBehaviour
{
	public static Daemon instance;

	public bool unlockAllLevels;

	public string language = "en-us";

	public LevelData[] levels;

	public UpgradeData[] upgrades;

	public int pointsToCompleteLastLevel = 20000;

	public PilotFishType selectedPetFish;

	public GUILabel loadScreenLevelIndicator;

	public PrefabPreloader preloader;

	/// <summary>
	/// Stays -1 until LoadCurrentLevel picks a level; the static value survives the scene load.
	/// </summary>
	public static int currentLevel = -1;

	public static float sensitivity = 0.5f;

	public static float volume = 1f;

	/// <summary>
	/// -1 means not yet read from PlayerPrefs; the credits getter loads it on first access.
	/// </summary>
	private static int _credits = -1;

	/// <summary>
	/// Name of a UIPanelsEnum member to open once StartMenu is loaded; Update consumes it and
	/// resets it to empty.
	/// </summary>
	public static string LoadToMenu = string.Empty;

	public static int credits
	{
		get
		{
			// Reads PlayerPrefs only once; when the key is missing, it is created with 0 so later
			// reads find it.
			if (Daemon._credits < 0)
			{
				if (PlayerPrefs.HasKey("crdts"))
				{
					Daemon._credits = PlayerPrefs.GetInt("crdts");
				}
				else
				{
					Daemon._credits = 0;
					PlayerPrefs.SetInt("crdts", Daemon._credits);
				}
			}
			return Daemon._credits;
		}
		set
		{
			Daemon._credits = value;
			// Values below -2,000,000,000 are treated as a wrap past the top and stored as
			// int.MaxValue; e.g. int.MaxValue + 1 wraps to -2147483648 and is saved as
			// int.MaxValue.
			if (Daemon._credits < -2000000000)
			{
				Daemon._credits = int.MaxValue;
			}
			PlayerPrefs.SetInt("crdts", Daemon._credits);
		}
	}

	public void Awake()
	{
		// Only the first instance survives; any later copy destroys itself before touching shared
		// state.
		if (Daemon.instance != null)
		{
			UnityEngine.Object.Destroy(base.gameObject);
			return;
		}
		Daemon.instance = this;
		UnityEngine.Object.DontDestroyOnLoad(base.gameObject);
		// Localization has to be set up before the level names are translated below.
		Localization.Init(this.language);
		ELLEVEX.RecalculateGUIRatio();
		for (int i = 0; i < this.upgrades.Length; i++)
		{
			this.upgrades[i].Init();
		}
		for (int j = 0; j < this.levels.Length; j++)
		{
			this.levels[j].localizedName = Localization.Translate(this.levels[j].name);
		}
	}

	/// <summary>
	/// Conditional("BG_DEBUG") drops calls to this method unless that symbol is defined where they
	/// are compiled.
	/// </summary>
	[Conditional("BG_DEBUG")]
	public void UnlockAllLevelsClick()
	{
		Daemon.instance.unlockAllLevels = true;
		UnityEngine.Debug.Log("Unlocking all levels");
	}

	[Conditional("BG_DEBUG")]
	public void GiveMaxCredits()
	{
		Daemon.credits = int.MaxValue;
	}

	public void OnApplicationQuit()
	{
		PlayerPrefs.SetFloat("snd_mastervol", Daemon.volume);
		PlayerPrefs.SetFloat("controls_sensitivity", Daemon.sensitivity);
	}

	public static void PlayButtonClick()
	{
		print("being called");
		Daemon.LoadCurrentLevel();
	}

	public static void OnAuthenticationFailed(string id)
	{
		// Both handlers are removed so that each DoGPGSignIn attempt gets exactly one callback.
		GPGManager.authenticationSucceededEvent -= Daemon.OnAuthenticationSuccess;
		GPGManager.authenticationFailedEvent -= Daemon.OnAuthenticationFailed;
		Achievements.automaticallySignIn = false;
		PanelHandlerUI.instance.SwitchToPanel(UIPanelsEnum.GPFailed);
	}

	public static void OnAuthenticationSuccess(string id)
	{
		GPGManager.authenticationSucceededEvent -= Daemon.OnAuthenticationSuccess;
		GPGManager.authenticationFailedEvent -= Daemon.OnAuthenticationFailed;
		// Setting this lets Achievements.Awake try a silent sign-in on the next launch.
		Achievements.automaticallySignIn = true;
		Daemon.ProceedToLoadLevel();
	}

	public static void DoGPGSignIn()
	{
		GPGManager.authenticationSucceededEvent += Daemon.OnAuthenticationSuccess;
		GPGManager.authenticationFailedEvent += Daemon.OnAuthenticationFailed;
		// Clears an earlier refusal so SignInFlow no longer skips sign-in.
		Achievements.signInRefused = false;
		PlayGameServices.authenticate();
		// The GPAuth panel stays up until one of the two handlers fires.
		PanelHandlerUI.instance.SwitchToPanel(UIPanelsEnum.GPAuth);
	}

	public static int GetCheapestUpgradePrice()
	{
		// Costs of zero or less are skipped, and int.MaxValue comes back when no positive cost
		// exists; e.g. costs {0, 500, 200} give 200.
		int cheapest = int.MaxValue;
		for (int i = 0; i < Daemon.instance.upgrades.Length; i++)
		{
			UpgradeData.UpgradeLevel[] upgradeLevels = Daemon.instance.upgrades[i].levelsInformation;
			for (int j = 0; j < upgradeLevels.Length; j++)
			{
				if (upgradeLevels[j].cost < cheapest && upgradeLevels[j].cost > 0)
				{
					cheapest = upgradeLevels[j].cost;
				}
			}
		}
		return cheapest;
	}

	public static int GetNextLevel()
	{
		// A level 0 with no high score yet means the player starts there.
		if (Daemon.instance.levels[0].highScore == 0)
		{
			return 0;
		}
		int lastUnlocked = 0;
		// Scans from index 1 and stops at the first locked level, so a later unlocked level after
		// a gap is not reached; e.g. unlocked flags [_, true, false, true] give 1.
		for (int i = 1; i < Daemon.instance.levels.Length; i++)
		{
			if (!Daemon.instance.levels[i].unlocked)
			{
				break;
			}
			lastUnlocked = i;
		}
		return lastUnlocked;
	}

	public static void LoadCurrentLevel()
	{
		Daemon.currentLevel = Daemon.GetNextLevel();
		Daemon.SignInFlow();
	}

	public static void ProceedToLoadLevel()
	{
		UnityEngine.Debug.Log(string.Concat("Loading level ", Daemon.currentLevel));
		PanelHandlerUI.instance.SwitchToPanel(UIPanelsEnum.Loading);
		Daemon.instance.preloader.PrecachePrefabs();
		// LevelScene reads currentLevel from the static field, which survives this scene load.
		Application.LoadLevel("LevelScene");
	}

	public static void RefuseGPGSignIn()
	{
		Achievements.automaticallySignIn = false;
		Achievements.signInRefused = true;
		PanelHandlerUI.instance.SwitchToPanel(UIPanelsEnum.GPRefused);
	}

	public static void SignInFlow()
	{
		// A refusal is remembered in PlayerPrefs and skips sign-in on every later play.
		if (Achievements.signInRefused)
		{
			Daemon.ProceedToLoadLevel();
			return;
		}
		if (!Achievements.signedIn)
		{
			// Without auto sign-in the login panel is shown and loading waits for the player's
			// choice; with it, DoGPGSignIn continues the load from its success handler.
			if (!Achievements.automaticallySignIn)
			{
				PanelHandlerUI.instance.SwitchToPanel(UIPanelsEnum.GPLogin);
				return;
			}
			Daemon.DoGPGSignIn();
			return;
		}
		Daemon.ProceedToLoadLevel();
	}

	public void Start()
	{
		for (int i = 1; i < this.levels.Length; i++)
		{
			// This only ever sets unlocked to true; e.g. with highScore 1500 on level 0 and
			// unlockRequirement 1000 on level 1, level 1 unlocks.
			if (this.levels[i - 1].highScore >= this.levels[i].unlockRequirement)
			{
				this.levels[i].unlocked = true;
			}
		}
		if (PlayerPrefs.HasKey("controls_sensitivity"))
		{
			// Saved sensitivity is capped at 0.75.
			Daemon.sensitivity = Mathf.Min(PlayerPrefs.GetFloat("controls_sensitivity"), 0.75f);
		}
		if (PlayerPrefs.HasKey("snd_mastervol"))
		{
			Daemon.volume = PlayerPrefs.GetFloat("snd_mastervol");
		}
		AudioListener.volume = Daemon.volume;
		Time.timeScale = 1f;
		if (PlayerPrefs.HasKey("lastHornUsed"))
		{
			// The stored int is cast straight to HornType, so it must be a valid member index.
			Character.hornType = (HornType)PlayerPrefs.GetInt("lastHornUsed");
		}
		if (PlayerPrefs.HasKey("lastPilotfishUsed"))
		{
			this.selectedPetFish = (PilotFishType)PlayerPrefs.GetInt("lastPilotfishUsed");
		}
		PlayerPrefs.SetInt("health_upgrade_level", 4);
	}

	[Conditional("BG_DEBUG")]
	public void ResetAllDataClick()
	{
		PlayerPrefs.DeleteAll();
		PlayerPrefs.Save();
		// Destroy takes effect at the end of the frame, so the instance fields can still be reset
		// below before level 0 reloads.
		UnityEngine.Object.Destroy(Daemon.instance.gameObject);
		Daemon.instance.unlockAllLevels = false;
		Daemon._credits = 0;
		Daemon.sensitivity = 0.5f;
		Daemon.volume = 1f;
		Daemon.instance.selectedPetFish = PilotFishType.None;
		Character.hornType = HornType.Katana;
		Application.LoadLevel(0);
	}

	public static void TryPurchaseUpgrade(string name)
	{
		for (int i = 0; i < Daemon.instance.upgrades.Length; i++)
		{
			// Only the first upgrade with a matching name is bought; an unknown name does nothing.
			if (Daemon.instance.upgrades[i].name == name)
			{
				Daemon.instance.upgrades[i].Purchase();
				break;
			}
		}
	}

	public void Update()
	{
		if (Application.loadedLevelName == "StartMenu" && Daemon.LoadToMenu != string.Empty)
		{
			UIPanelsEnum panel = UIPanelsEnum.None;
			try
			{
				// Case-insensitive parse; an unknown name throws, falls back to None, and gets a
				// warning below.
				panel = (UIPanelsEnum)Enum.Parse(typeof(UIPanelsEnum), Daemon.LoadToMenu, true);
			}
			catch
			{
				panel = UIPanelsEnum.None;
			}
			if (panel != UIPanelsEnum.None)
			{
				PanelHandlerUI.instance.SwitchToPanel(panel);
			}
			else
			{
				UnityEngine.Debug.LogWarning(string.Concat("Unable to switch to menu state ", Daemon.LoadToMenu));
			}
			// Cleared whether the switch worked or not, so the request is handled only once.
			Daemon.LoadToMenu = string.Empty;
		}
		// Volume is applied again every frame, so changes to Daemon.volume take effect
		// immediately.
		AudioListener.volume = Daemon.volume;
	}
}
