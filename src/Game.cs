/*
 * Runs one play session as a singleton. It tracks distance and kill points, detects when the score
 * clears the level, and hands control from the live game to an end screen where totals count up
 * frame by frame. The state field picks the branch in both Update and OnGUI. Pause and Unpause
 * only flip the static paused flag, and Update turns that into time scale and audio changes.
 * EndGame runs once per death: it freezes time, pays credits, checks achievements and saves. The
 * end-screen buttons then reset the player in place, load the next level or leave to the menu.
 */
using System;
using UnityEngine;
using System.Globalization;
using DG.Tweening;
using UnityEngine.UI;

public enum GameState {
	Playing,
	Dead
}

public class Game : MonoBehaviour {
	public static Game instance = null;
	public static bool restarting = false;
	private static int playCount;
	
	public GameState state = GameState.Playing;
	
	public AudioClip[] music;
	
	/// <summary>
	/// The setter keeps the fractional value; the getter floors it, so 57.9 reads as 57.
	/// </summary>
	public long killScore {
		set { _killScore = value; }
		get { return (long)Mathf.Floor( _killScore ); }
	}
	private float _killScore;
	
	public long distScore {
		// Floored product of distance, scalar and the fish multiplier: dist 100, scalar 1 and
		// multiplier 2 give 200.
		get { return (long)Mathf.Floor( dist * distScoreScalar * PilotFish.fishMultiplier ); }
	}
	
	/// <summary>
	/// Accumulated end-of-level score
	/// </summary>
	public long score {
		// Adds the unfloored kill value, so distScore 200 with _killScore 57.6 gives floor(257.6)
		// = 257.
		get { return (long)Mathf.Floor( distScore + _killScore ); }
	}
	
	public float distScoreScalar = 1f;
	
	public float dist;
	
	public Character player;
	public LevelObjectSpawner healthPowerupSpawner;
	
	public Texture2D pauseButton;
	public Texture2D healthBarGraphic;
	public Texture2D shieldGraphic;
	
	public GUISkin UISkin;
	
	public int fontSize = 24;
	public int scoreDisplayFontSize = 56;
	public int notEnoughPointsFontSize = 24;
	public int buttonFontSize = 24;
	
	[Tooltip("Amount of time to wait after death before endgame screen comes up")]
	public float endgameTimer = 1.5f;
	
	public Rect pauseButtonRect = new Rect(950, 0, 80, 57);
	public Rect scoreDisplayRect = new Rect(4, 5, 400, 40);
	
	public Rect firstHealthRect = new Rect(0, 718, 50, 50);
	public float healthBarSpacing = 33.0f;
	
	public Vector3 spawnPosition;
	
	public Rect pausedBoxRect = new Rect(102, 77, 820, 614);
	public Texture2D endgameScreenBackground;
	public Rect pauseFrameRect = new Rect(102, 77, 820, 614);
	public Texture2D endgameSummaryFrame;
	public Texture2D endgameTitleFrame;
	public Rect pausedResumeButtonRect = new Rect(204.8f, 400, 256, 100);
	public Rect pausedMenuButtonRect = new Rect(563.2f, 400, 256, 100);
	
	public Vector2 endgameStatsPosition = new Vector2(106, 178);
	public Rect endgameMenuButtonRect = new Rect(24, 634, 260, 82);
	public Rect endgameContinueButtonRect = new Rect(317, 634, 390, 82);
	public Rect endgameNotEnoughPointsRect = new Rect(24, 500, 976, 150);
	public Rect endgameUpgradesButtonRect = new Rect(740, 634, 260, 82);
	public Rect endgameTitleRect = new Rect(250, 50, 350, 120);
	public Rect endgameSummaryRect = new Rect(50, 200, 550, 400);
	
	public Texture2D menuButton;
	public Texture2D menuButtonDown;
	
	public Texture2D continueButton;
	public Texture2D continueButtonDown;
	
	public Texture2D upgradesButton;
	public Texture2D upgradesButtonDown;
	
	public Texture2D pauseMainButtonUp;
	public Texture2D pauseMainButtonDown;
	
	public Texture2D pauseResumeButtonUp;
	public Texture2D pauseResumeButtonDown;
	
	public Texture2D pauseBoxBackground;
	public Texture2D pauseFrame;
	public Texture2D scoreHousing;
	
	public int pausedFontSize = 24;
	
	public int pausedButtonsFontSize = 24;
	
	public Rect pausedTextRect = new Rect(102, 100, 820, 614);
	
	public AudioClip countingLoop;
	public AudioClip countingFinish;
	public AudioSource countingSource;
	
	public AudioSource musicSource;
	public AudioSource bgSoundSource;
	
	/// <summary>
	/// Static, so the flag outlives scene loads; every path that leaves for the menu clears it.
	/// </summary>
	public static bool paused = false;
	
	public Rect scoreHousingRect = BGUI.Normalize(new Rect(0, 0, 812, 30f));
	
	public Rect pointsRect = BGUI.Normalize(new Rect(106, 178, 812, 30f));
	public Rect creditsEarnedRect = BGUI.Normalize(new Rect(106, 208, 812, 30f));
	public Rect distanceRect = BGUI.Normalize(new Rect(106, 238, 812, 30f));
	public Rect bonusRect = BGUI.Normalize(new Rect(106, 268, 812, 30f));
	public Rect totalRect = BGUI.Normalize(new Rect(106, 328, 812, 30f));
	public Rect totalCreditsRect = BGUI.Normalize(new Rect(106, 358, 812, 30f));
	
	public float endscreenCountUpRate = 0.9f;
	/// <summary>
	/// Fraction of each total still hidden on the end screen; 1 shows zero, 0 shows the full value.
	/// </summary>
	private float endscreenCountUpLerp = 1f;
	
	private string _points;
	private string _creditsEarned;
	private string _creditsShort;
	private string _distance;
	private string _bonus;
	private string _total;
	private string _totalCredits;
	
	private string _menu;
	private string _continue;
	private string _tryAgain;
	private string _upgrades;
	
	private string _paused;
	private string _resume;
	
	private string _notEnoughPoints_msg;
	private string _pointsToProceed;
	private string _meterAbbr;
	private string _heyDumbass;
	private string _ok;
	
	private string _endgameTitle;
	private string _credits;

	
	/// <summary>
	/// Animated copies of the totals that DeadGUI draws while the count-up runs.
	/// </summary>
	private float killscoreDisplay;
	private float distDisplay;
	private float distScoreDisplay;
	private float scoreDisplay;
	private float creditsDisplay;
	
	private bool counting;
	
	private bool levelCleared;
	public Transform levelClearFX;
	public Vector3 levelClearPosition;
	
	[System.NonSerialized]
	public int currentHealthUpgradeLevel;
	
	/// <summary>
	/// When true, DeadGUI hides its navigation buttons and shows only the upgrade prompt with its
	/// OK button.
	/// </summary>
	private bool heyDumbassBoxUp;
	public Texture2D upgradeBoxBackground;
	public Rect upgradeBoxRect = new Rect(256, 100, 512, 568);
	public Font upgradeBoxFont;
	public int upgradeBoxFontSize;
	public Rect upgradeBoxTextRect = new Rect(300, 150, 424, 400);
	public Texture2D upgradeBoxOkButton;
	public Texture2D upgradeBoxOkButtonDown;
	public Rect upgradeBoxOkButtonRect = new Rect(409.6f, 568, 204.8f, 80);
	public int upgradeBoxOkButtonFontSize;
	
	void Awake() {
		
		_points = Localization.Translate("_Points");
		_creditsEarned = Localization.Translate("_Credits earned");
		_creditsShort = Localization.Translate("_Credits_SHORT");
		_distance = Localization.Translate("_Distance");
		_bonus = Localization.Translate("_Bonus");
		_total = Localization.Translate("_Total");
		_totalCredits = Localization.Translate("_Total Credits");
		
		_menu = Localization.Translate("_Menu");
		_continue = Localization.Translate("_Continue");
		_tryAgain = Localization.Translate("_Try Again");
		_upgrades = Localization.Translate("_Upgrades");
		
		_paused = Localization.Translate("_Paused");
		_resume = Localization.Translate("_Resume");
		
		_notEnoughPoints_msg = Localization.Translate("_Not Enough Points_MSG");
		_pointsToProceed = Localization.Translate("_Points to Proceed_MSG");
		_meterAbbr = Localization.Translate("_MeterAbbr");
		_heyDumbass = Localization.Translate("_Upgrade_availabe");
		_ok = Localization.Translate("_Ok");
		
		_endgameTitle = Localization.Translate("_Endgame_Title");
		_credits = Localization.Translate("_Credits");

		currentHealthUpgradeLevel = PlayerPrefs.GetInt("Body_level");
	}
	
	// Use this for initialization
	void Start() {
		// A second Game in the scene removes its own object, so the static instance stays the
		// first one.
		if(instance != null ) {
			Destroy(this.gameObject);
			return;
		}
		Unpause();
		instance = this;
		Achievements.levelData = new Achievements.Tracker();
		if( music != null && musicSource != null ) {
			// Integer division picks the track, so levels 0 to 4 share clip 0 and levels 5 to 9
			// share clip 1.
			musicSource.clip = music[Daemon.currentLevel / 5];
			musicSource.priority = 0;
		}
		AudioListener.volume = Daemon.volume;
		
		levelCleared = false;
	}
	
	// Update is called once per frame
	void Update() {
		switch(state) {
			case GameState.Playing:
				if(player == null) {
					Debug.LogError("Player gameobject is null! GAME IS BORKED!");
				}
				else {
					// The Game object follows the player, which keeps anything attached to it near
					// the action.
					transform.position = player.transform.position;
					
					if(player.dead) {
						// After death the countdown runs until EndGame fires below, giving the
						// death a short delay before the end screen.
						endgameTimer -= Time.deltaTime;
					}
					else {
						// Distance grows 5 units per second of scaled time, so ten seconds alive
						// adds 50.
						dist += Time.deltaTime * 5.0f;

						// Health pickups are switched off when there is no health upgrade or the
						// player is at full health.
						if (currentHealthUpgradeLevel == 0 || player.health == player.max_health) {
							healthPowerupSpawner.chance = 0;
							healthPowerupSpawner.emitScalar = 0f;
						}

						// The levelCleared flag makes the effect spawn once per run. Before the
						// last level the target is the next level's unlock requirement; on the
						// last level it is pointsToCompleteLastLevel.
						if(Daemon.currentLevel < Daemon.instance.levels.Length - 1 && score >= Daemon.instance.levels[Daemon.currentLevel + 1].unlockRequirement && !levelCleared) {
							levelCleared = true;
							Instantiate(levelClearFX, levelClearPosition, Quaternion.identity);
						}
						else if(Daemon.currentLevel >= Daemon.instance.levels.Length - 1 && score >= Daemon.instance.pointsToCompleteLastLevel && !levelCleared) {
							levelCleared = true;
							Instantiate(levelClearFX, levelClearPosition, Quaternion.identity);
						}
					}
				}
				if( music != null && musicSource != null ) {
					// Pausing is applied here only when the music state differs from the flag, so
					// the time scale and both sources change once per toggle. Without music
					// assigned, this block does nothing.
					if(musicSource.isPlaying && paused) {
						print ("Paused music");
						Time.timeScale = 0f;
						musicSource.Pause();
						bgSoundSource.Pause();
					}
					else if( !musicSource.isPlaying && !paused) {
						print ("Unpaused music");
						Time.timeScale = 1f;
						musicSource.Play();
						bgSoundSource.Play();
					}
				}
				
				if(Input.GetKeyDown(KeyCode.Escape) && !player.dead) {
					TogglePause();
				}
				
				// EndGame sets state to Dead, so this call happens only once per death.
				if(endgameTimer <= 0) {
					EndGame();
				}
				break;
			case GameState.Dead:
				musicSource.Stop();
				bgSoundSource.Stop();
				if(counting) {
					// The remaining fraction shrinks by the rate each frame, not by time, so it
					// still moves while timeScale is 0. At rate 0.9, one frame shows 10% of each
					// total and the fraction drops to 0.001 or below after 66 frames.
					if(endscreenCountUpLerp > 0.001) {
						endscreenCountUpLerp *= endscreenCountUpRate;
						killscoreDisplay = killScore * (1 - endscreenCountUpLerp);
						distDisplay = dist * (1 - endscreenCountUpLerp);
						distScoreDisplay = distScore * (1 - endscreenCountUpLerp);
						scoreDisplay = score * (1 - endscreenCountUpLerp);
						creditsDisplay = Daemon.credits * (1 - endscreenCountUpLerp);
					}
					else {
						// The loop clip is swapped for the one-shot finish sound, and the displays
						// snap to the exact totals so no rounding remains.
						countingSource.clip = countingFinish;
						countingSource.loop = false;
						countingSource.time = 0f;
						countingSource.Play();
						endscreenCountUpLerp = 0f;
						killscoreDisplay = killScore;
						distDisplay = dist;
						distScoreDisplay = distScore;
						scoreDisplay = score;
						creditsDisplay = Daemon.credits;
						counting = false;
					}
				}
				if(Input.GetKeyDown(KeyCode.Escape)) {
					// Time scale, pause flag and volume are restored because they are static or
					// global and would carry into the menu scene.
					Application.LoadLevel("StartMenu");
					Time.timeScale = 1f;
					Game.paused = false;
					AudioListener.volume = 1f;
				}
				break;
		}
	}
	
	/// <summary>
	/// Resets the count-up, starts the looping tick sound and freezes time before doing the
	/// bookkeeping. The order matters: credits and totals are added only once, here.
	/// </summary>
	public void EndGame() {
		state = GameState.Dead;
		endscreenCountUpLerp = 1f;
		countingSource.clip = countingLoop;
		countingSource.loop = true;
		countingSource.Play();
		counting = true;
		Pause();
		Time.timeScale = 0f;
		
		// playCount is static, so it counts across scene loads. The prompt shows on the 1st, 4th
		// and 7th qualifying death, when playCount is 0, 3 and 6.
		if( currentHealthUpgradeLevel == 0 && Daemon.credits >= Daemon.GetCheapestUpgradePrice() ) {
			if (playCount % 3 == 0) {
				heyDumbassBoxUp = true;
			}
			playCount++;
		}
		
		
		Achievements.TrackerPersistent data = Achievements.data;
		Achievements.Tracker levelData = Achievements.levelData;
		int lastLevelIndex = Daemon.currentLevel;
		int nextLevelIndex = lastLevelIndex + 1;
		// On the last level there is no next entry, so a fixed 100000 stands in as the target. The
		// comparisons below are strictly greater, unlike the >= check in Update.
		int nextRequirement = lastLevelIndex <= Daemon.instance.levels.Length-2 ? Daemon.instance.levels[nextLevelIndex].unlockRequirement : 100000;

		if( score > nextRequirement ) {
			Achievements.Unlock("level"+lastLevelIndex);
			if( levelData.fishKills == 0 ) {
				Achievements.Unlock ( "pacifist" );
			}
		}
		if( score > 20000 ) {
			Achievements.Unlock("20k");
		}
		if( score > 50000 ) {
			Achievements.Unlock("50k");
		}
		
		Achievements.ReportScore("level" + lastLevelIndex, score);
		
		// Credits come from kill points only, by integer division: a killScore of 257 pays 25.
		int c = (int)(killScore / 10);
		Daemon.credits += c;
		
		data.totalCredits += c;
		
		data.totalScore += score;
		data.totalDistanceTraveled += dist;
		
		if( data.totalCredits >= 10000 ) {
			Achievements.Unlock("highRoller");
		}
		if( data.totalCredits >= 100000 ) {
			Achievements.Unlock("setForLife");
		}
		if( data.totalDistanceTraveled >= 100000 ) {
			Achievements.Unlock("marathon");
		}
		if( data.mineWreckKills >= 100 ) {
			Achievements.Unlock("wreckingCrew");
		}
		if( data.mineSkewerKills >= 100 ) {
			Achievements.Unlock("takeItForMe");
		}
		if( data.mineGunKills >= 100 ) {
			Achievements.Unlock("gunsBlazing");
		}
		if( data.largeKills >= 100 && data.mediumKills >= 100 && data.smallKills >= 100 ) {
			Achievements.Unlock("slaughter");
		}
		
		// Saves once, after every counter and unlock for this death has been applied.
		Achievements.Save();
	}
	
	void LateUpdate() {
		// Buttons set restarting during OnGUI, which runs after LateUpdate. The flag therefore
		// stays true through the next frame's Update and is cleared at that frame's LateUpdate.
		restarting = false;
	}
	
	/// <summary>
	/// The skin is assigned each call, since DeadGUI and GameGUI change its settings and read them
	/// back.
	/// </summary>
	void OnGUI() {
		GUI.skin = UISkin;
		
		switch( state ) {
			case GameState.Playing:
				GameGUI();
				break;
			case GameState.Dead:
				DeadGUI();
				break;
			default:
				GUI.Box( new Rect(Screen.width * 0.2f, Screen.height * 0.2f, Screen.width * 0.6f, Screen.height * 0.6f ), "BROKEN GAME STATE!" );
				break;
		}
		
	}
	
	/// <summary>
	/// Draws the end screen from the animated display values, then offers Continue, Credits or Try
	/// Again depending on the score. The label alignment and both button backgrounds are saved
	/// first and restored at the end, so the shared skin leaves unchanged.
	/// </summary>
	public void DeadGUI() {

		TextAnchor temp = GUI.skin.label.alignment;
		
		// Numbers are grouped with the game's language, so N0 on 12345 prints separators in that
		// culture's style.
		CultureInfo c = new CultureInfo( Daemon.instance.language );
		
		GUI.DrawTexture( BGUI.Normalize( new Rect(-171, 0, 1366, 768) ), endgameScreenBackground );
		GUI.DrawTexture( BGUI.Normalize( endgameTitleRect ), endgameTitleFrame );
		
		BGUI.SizeFont( GUI.skin.label, fontSize * 2);
		GUI.skin.label.alignment = TextAnchor.MiddleCenter;
		GUI.color = Color.red;
		GUI.Label( BGUI.Normalize( endgameTitleRect ), _endgameTitle);
		GUI.color = Color.white;
		
		GUI.DrawTexture( BGUI.Normalize( endgameSummaryRect ), endgameSummaryFrame );
		
		BGUI.SizeFont( GUI.skin.label, fontSize);
		
		GUI.skin.label.alignment = TextAnchor.UpperLeft;
		GUI.Label( BGUI.Normalize( pointsRect ), _points + ":");
		GUI.skin.label.alignment = TextAnchor.UpperRight;
		GUI.Label( BGUI.Normalize( pointsRect ), killscoreDisplay.ToString("N0", c) );
		
		GUI.skin.label.alignment = TextAnchor.UpperLeft;
		GUI.Label( BGUI.Normalize( creditsEarnedRect ), _creditsEarned + ":");
		GUI.skin.label.alignment = TextAnchor.UpperRight;
		// Rounds the animated kill value and divides as EndGame does: 257.4 becomes 257, then 25
		// credits, so the final figure matches what was paid.
		GUI.Label( BGUI.Normalize( creditsEarnedRect ), ((long)(killscoreDisplay + 0.5f) / 10).ToString("N0", c) + _creditsShort );
		
		GUI.skin.label.alignment = TextAnchor.UpperLeft;
		GUI.Label( BGUI.Normalize( distanceRect ), _distance + ":");
		GUI.skin.label.alignment = TextAnchor.UpperRight;
		GUI.Label( BGUI.Normalize( distanceRect ), distDisplay.ToString("N2", c) + _meterAbbr );
		
		GUI.skin.label.alignment = TextAnchor.UpperLeft;
		GUI.Label( BGUI.Normalize( bonusRect ), _bonus + ":");
		GUI.skin.label.alignment = TextAnchor.UpperRight;
		GUI.Label( BGUI.Normalize( bonusRect ), (distScoreDisplay).ToString("N0", c) );
		
		GUI.skin.label.alignment = TextAnchor.UpperLeft;
		GUI.Label( BGUI.Normalize( totalRect ), _total + ":");
		GUI.skin.label.alignment = TextAnchor.UpperRight;
		GUI.Label( BGUI.Normalize( totalRect ), (scoreDisplay).ToString("N0", c) );
		
		GUI.skin.label.alignment = TextAnchor.UpperLeft;
		GUI.Label( BGUI.Normalize( totalCreditsRect ), _totalCredits + ":");
		GUI.skin.label.alignment = TextAnchor.UpperRight;
		GUI.Label( BGUI.Normalize( totalCreditsRect ), (creditsDisplay).ToString("N0", c) + _creditsShort);
		
		Texture2D temp1 = GUI.skin.button.normal.background;
		Texture2D temp2 = GUI.skin.button.active.background;
		
		GUI.skin.button.normal.background = menuButton;
		GUI.skin.button.active.background = menuButtonDown;
		
		BGUI.SizeFont( GUI.skin.button, buttonFontSize );
		
		GUI.skin.button.normal.background = continueButton;
		GUI.skin.button.active.background = continueButtonDown;
		// The same test as the level-clear check in Update decides whether the next level is open.
		if(Daemon.currentLevel < Daemon.instance.levels.Length - 1 && score >= Daemon.instance.levels[Daemon.currentLevel + 1].unlockRequirement ) {
			if(!heyDumbassBoxUp) {
				BGUI.Button( BGUI.Normalize( endgameContinueButtonRect ), _continue, () => {
					MonoBehaviourSingleton<SoundManager>.Instance.ButtonClick ();
					countingSource.Stop();
					// Mathf.Min keeps the index within the level array even if the level count
					// changed.
					Daemon.currentLevel = Mathf.Min( Daemon.currentLevel+1, Daemon.instance.levels.Length-1 );
					player.health = player.max_health;
					player.dead = false;
					player.GetComponent<Collider>().enabled = true;
					player.horn.GetComponent<Collider>().enabled = true;
					player.damageTimer = 0f;
					player.transform.position = spawnPosition;
					dist = 0f;
					_killScore = 0;
					endgameTimer = 1.5f;
					player.GetComponent<Rigidbody>().velocity = Vector3.zero;
					AudioListener.volume = Daemon.volume;
					levelCleared = false;
					restarting = true;
					Application.LoadLevel("LevelScene");
				});
			}
		}
		else if(Daemon.currentLevel >= Daemon.instance.levels.Length - 1 && score >= Daemon.instance.pointsToCompleteLastLevel) {
			GUI.color = Color.white;
			if(!heyDumbassBoxUp) {
                // On the last level the Credits button is offered only when the player has a
                // health upgrade or fewer than 50 credits.
                if (currentHealthUpgradeLevel != 0 || Daemon.credits < 50) {
                    BGUI.Button(BGUI.Normalize(endgameContinueButtonRect), _credits, () => {
                        MonoBehaviourSingleton<SoundManager>.Instance.ButtonClick();
                        Daemon.LoadToMenu = "Credits";
                        Application.LoadLevel("StartMenu");
                        Time.timeScale = 1f;
                        AudioListener.volume = 1f;
                        Unpause();
                    });
                }
			}
		}
		else {
			GUI.skin.label.alignment = TextAnchor.MiddleCenter;
			GUI.color = Color.red;
			BGUI.SizeFont( GUI.skin.label, notEnoughPointsFontSize );
			if(Daemon.currentLevel < Daemon.instance.levels.Length - 1) {
				GUI.Label( BGUI.Normalize( endgameNotEnoughPointsRect ), _notEnoughPoints_msg + Daemon.instance.levels[Daemon.currentLevel+1].unlockRequirement + _pointsToProceed );
			}
			GUI.color = Color.white;
			if(!heyDumbassBoxUp) {
				// Try Again restarts without loading a scene. It restores the player, zeroes the
				// scores, starts a fresh level tracker, unpauses and returns to Playing. The
				// Update music branch then restarts time and audio.
				BGUI.Button( BGUI.Normalize( endgameContinueButtonRect ), _tryAgain, () => {
					MonoBehaviourSingleton<SoundManager>.Instance.ButtonClick ();
					countingSource.Stop();
					player.health = player.max_health;
					player.dead = false;
					player.GetComponent<Collider>().enabled = true;
					player.horn.GetComponent<Collider>().enabled = true;
					player.damageTimer = 0f;
					player.transform.position = spawnPosition;
					dist = 0f;
					_killScore = 0;
					Achievements.levelData = new Achievements.Tracker();
					endgameTimer = 1.5f;
					Unpause();
					state = GameState.Playing;
					player.GetComponent<Rigidbody>().velocity = Vector3.zero;
					AudioListener.volume = Daemon.volume;
					levelCleared = false;
					restarting = true;
				});
			}
		}
		
		GUI.skin.button.normal.background = menuButton;
		GUI.skin.button.active.background = menuButtonDown;
		
		if(!heyDumbassBoxUp) {
			BGUI.Button(BGUI.Normalize(endgameMenuButtonRect), _menu, () => {
				MonoBehaviourSingleton<SoundManager>.Instance.ButtonClick ();
				Application.LoadLevel("StartMenu");//Back to menu
				Time.timeScale = 1f;
				Game.paused = false;
				AudioListener.volume = 1f;
			});
			GUI.skin.button.normal.background = upgradesButton;
			GUI.skin.button.active.background = upgradesButtonDown;
			BGUI.Button(BGUI.Normalize(endgameUpgradesButtonRect), _upgrades, () => {
				MonoBehaviourSingleton<SoundManager>.Instance.ButtonClick ();
				Daemon.LoadToMenu = "Upgrades";
				Application.LoadLevel("StartMenu");
				Time.timeScale = 1f;
				AudioListener.volume = 1f;
				Unpause();
			});
		}
		// The prompt replaces the navigation buttons; pressing OK clears the flag, and the next
		// OnGUI draws the normal buttons.
		if(heyDumbassBoxUp) {
			GUI.DrawTexture(BGUI.Normalize(upgradeBoxRect), upgradeBoxBackground);
			GUI.DrawTexture(BGUI.Normalize(upgradeBoxRect), upgradeBoxBackground);
			GUI.skin.label.alignment = TextAnchor.UpperCenter;
			GUI.skin.label.font = upgradeBoxFont;
			GUI.Label( BGUI.Normalize( upgradeBoxTextRect ), _heyDumbass );
			
			GUI.skin.button.normal.background = upgradeBoxOkButton;
			GUI.skin.button.active.background = upgradeBoxOkButtonDown;
			
			BGUI.Button( BGUI.Normalize( upgradeBoxOkButtonRect ), _ok, ()=>{heyDumbassBoxUp = false;} );
		}
		
		GUI.skin.label.alignment = temp;
		GUI.skin.button.normal.background = temp1;
		GUI.skin.button.active.background = temp2;
	}
	
	/// <summary>
	/// Draws the pause panel while paused and alive, otherwise the pause icon button. Fonts in the
	/// skin are sized every call before anything is drawn.
	/// </summary>
	public void GameGUI() {
		
		BGUI.SizeFonts( UISkin, fontSize );
	
		if( paused && !player.dead ) {
			GUI.skin = UISkin;
			
			GUI.DrawTexture(BGUI.Normalize(pausedBoxRect), pauseBoxBackground);
			GUI.DrawTexture(BGUI.Normalize(pauseFrameRect), pauseFrame);
			
			BGUI.SizeFont(GUI.skin.label, pausedFontSize);
			
			GUI.skin.label.alignment = TextAnchor.MiddleCenter;
			GUI.Label( BGUI.Normalize(pausedTextRect), _paused );
			GUI.skin.button.normal.background = pauseMainButtonUp;
			GUI.skin.button.active.background = pauseMainButtonDown;
			BGUI.SizeFont ( GUI.skin.button, pausedButtonsFontSize );
			BGUI.Button(BGUI.Normalize(pausedResumeButtonRect), _resume, () => {
				Unpause();
			});
			GUI.skin.button.normal.background = pauseResumeButtonUp;
			GUI.skin.button.active.background = pauseResumeButtonDown;
			// Unpause clears the flag and time runs again before the scene changes.
			BGUI.Button(BGUI.Normalize(pausedMenuButtonRect), _menu, () => {Unpause(); Application.LoadLevel(0); Time.timeScale = 1f;});
		}
		else {
			Texture2D temp1 = GUI.skin.button.normal.background;
			Texture2D temp2 = GUI.skin.button.active.background;
			
			GUI.skin.button.normal.background = pauseButton;
			GUI.skin.button.active.background = null;
			// The icon keeps its aspect and position at any resolution. The callback checks for
			// death again, so a dying player cannot pause.
			BGUI.Button( BGUI.SizeKeepAspectAndPosition( pauseButtonRect ), string.Empty, ()=> { if(!player.dead) { TogglePause(); } } );
			
			GUI.skin.button.normal.background = temp1;
			GUI.skin.button.active.background = temp2;
		}
		
		if(!paused) {
			CultureInfo c = new CultureInfo( Daemon.instance.language );
		}
	}
	
	
	/// <summary>
	/// Only flips the flag; Update applies the time scale and audio change in the Playing state.
	/// </summary>
	public void TogglePause() {
		if(!paused) {
			Pause();
		}
		else {
			Unpause();
		}
	}
	
	public void Pause() {
		paused = true;
	}
	
	public void Unpause() {
		paused = false;
	}

}
