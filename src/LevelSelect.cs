/*
 * Draws an immediate-mode level carousel. Arrow buttons change selectedLevel, Update eases a
 * horizontal scroll position toward that level's page, and OnGUI draws only the pages near that
 * position. Each page shows a preview with either the high score or the unlock requirement. The
 * play button and TryPlayLevel start the selected level only when it is unlocked or the Daemon's
 * unlockAllLevels flag is set. Layout rects are written in 1024-wide reference units and passed
 * through BGUI.Normalize before drawing.
 */
using UnityEngine;

public class LevelSelect : MonoBehaviour
{
	public Texture2D leftBtnGFX;
	public Texture2D leftBtnPressedGFX;
	public Texture2D rightBtnGFX;
	public Texture2D rightBtnPressedGFX;	
	public Texture2D playBtnGFX;
	public Texture2D playBtnPressedGFX;
	public GUISkin levelSelectSkin;
	public Texture2D shortButton;
	
	public Font headerFont, contentFont;
	
	/// <summary>
	/// Starts at -1, outside the level range; the clamp in OnGUI pulls it to 0 on the first GUI
	/// pass.
	/// </summary>
	public int selectedLevel = -1;
	public Rect playBtnRect = new Rect(674f, 600f, 200f, 100f);
	public Rect headerRect = new Rect(1024f * 0.1f, 768f * 0.1f, 1024f * 0.8f, 100f);
	public Rect leftButtonRect = new Rect(25, 300, 134, 113);
	public Rect rightButtonRect = new Rect (865, 300, 134, 113);
	public Rect levelScrollerRect = new Rect (150, 200, 724, 400);
	public Vector2 levelPreviewDims = new Vector2(325, 325);
	private Vector2 scrollPos = Vector2.zero;
	public int headerFontSize = 48;
	public int contentFontSize = 20;
	public int playButtonFontSize = 20;
	public Color headerColor = Color.white;
	
	/// <summary>
	/// Width of one level page in scroll-view units, derived in Start from levelScrollerRect's
	/// share of the 1024 reference width. The 150 here is what the first OnEnable sees, because
	/// OnEnable runs before Start.
	/// </summary>
	private float normalizedLevelScrollerRectWidth = 150;
	
	private string _highScore;
	private string _pointsNeededOn;
	private string _toUnlock;
	private string _play;
	private string _locked;
	
	public void Awake()
	{
		_highScore = Localization.Translate("_High score");
		_pointsNeededOn = Localization.Translate("_points needed on");
		_toUnlock = Localization.Translate("_to unlock");
		_play = Localization.Translate("_Play");
		_locked = Localization.Translate("_Locked");
	}
	
	public void Start()
	{
		Daemon.instance.levels[0].unlocked = true;
		Time.timeScale = 1f;
		normalizedLevelScrollerRectWidth = (levelScrollerRect.width / 1024) * BGUI.width43;
	}
	
	public void Update()
	{	
		float newX = selectedLevel * normalizedLevelScrollerRectWidth;
		// Lerping with factor 5 times deltaTime closes a fixed share of the remaining gap each
		// frame, so the carousel eases toward the target page and slows as it arrives.
		scrollPos = new Vector2(Mathf.Lerp(scrollPos.x, newX, 5f * Time.deltaTime), scrollPos.y);
	}
	
	public void OnEnable()
	{
		// Snaps straight to the selected page on enable so the carousel does not slide in from an
		// old position.
		scrollPos = new Vector2(selectedLevel * normalizedLevelScrollerRectWidth, scrollPos.y);
	}
	
	public void OnGUI()
	{
		GUI.skin = levelSelectSkin;
		GUI.skin.font = contentFont;
		GUI.skin.label.font = headerFont;
		BGUI.SizeFonts(GUI.skin, headerFontSize);
		Color def= GUI.color;
		GUI.color = headerColor;
		
		GUI.color = def;
		GUI.skin.label.font = contentFont;
		BGUI.SizeFonts(GUI.skin, contentFontSize); 
	
		// The skin is a shared asset, so its button backgrounds are saved here and put back at the
		// end of OnGUI after being swapped for the arrow and play graphics.
		Texture2D normalBtn = GUI.skin.button.normal.background;
		Texture2D activeBtn = GUI.skin.button.active.background;
		
		GUI.skin.button.normal.background = leftBtnGFX;
		GUI.skin.button.active.background = leftBtnPressedGFX;
		
		// Gray only tints the button; it stays clickable, and the clamp below undoes a step past
		// either end.
		if (selectedLevel <= 0) GUI.color = Color.gray;		
		
		if (GUI.Button(BGUI.Normalize(leftButtonRect), string.Empty))
		{
			selectedLevel--;
		}

		GUI.skin.button.normal.background = rightBtnGFX;
		GUI.skin.button.active.background = rightBtnPressedGFX;
		GUI.color = Color.white;
		
		if (selectedLevel >= Daemon.instance.levels.Length - 1) GUI.color = Color.gray;
		if (GUI.Button(BGUI.Normalize(rightButtonRect), string.Empty))
		{
			selectedLevel++;
		}
		GUI.color = Color.white;
		
		// The clamp must run before levels[selectedLevel] is indexed for the play button.
		selectedLevel = Mathf.Clamp(selectedLevel, 0, Daemon.instance.levels.Length - 1);
		
		GUI.skin.label.alignment = TextAnchor.UpperCenter;
		
		scrollPos = GUI.BeginScrollView(BGUI.Normalize(levelScrollerRect), scrollPos, BGUI.Normalize(new Rect(0, 0, levelScrollerRect.width * Daemon.instance.levels.Length, levelScrollerRect.height)), GUIStyle.none, GUIStyle.none);
		
		for (int i = 0; i < Daemon.instance.levels.Length; i++)
		{
			// Draws only pages whose index lies within one page of the scroll position. Example
			// with page width 100 and scrollPos.x 150: page 1 passes (1 < 150 < 199), page 2
			// passes (101 < 150 < 299), and page 0 fails 150 < 99.
			if (scrollPos.x < (i + 1) * normalizedLevelScrollerRectWidth - 1f && scrollPos.x > (i - 1) * normalizedLevelScrollerRectWidth + 1f)
			{
				if (Daemon.instance.levels[i].unlocked || Daemon.instance.unlockAllLevels)
				{
					GUI.DrawTexture(BGUI.Normalize(new Rect(i * levelScrollerRect.width + (levelScrollerRect.width - levelPreviewDims.x) / 2,
						0, levelPreviewDims.x, levelPreviewDims.y)), Daemon.instance.levels[i].preview);
					GUI.Label(BGUI.Normalize(new Rect(i * levelScrollerRect.width, levelPreviewDims.y + 5, levelScrollerRect.width, 500)), Daemon.instance.levels[i].localizedName + "\n" + _highScore + ": " + Daemon.instance.levels[i].highScore);
				}
				else
				{
					GUI.color = Color.gray;
					GUI.DrawTexture(BGUI.Normalize(new Rect(i * levelScrollerRect.width + (levelScrollerRect.width - levelPreviewDims.x) / 2,
						0, levelPreviewDims.x, levelPreviewDims.y)), Daemon.instance.levels[i].preview);
					// Index i - 1 is valid here because Start unlocks level 0, so a locked page
					// always has i of at least 1.
					GUI.Label(BGUI.Normalize(new Rect(i * levelScrollerRect.width, levelPreviewDims.y + 5, levelScrollerRect.width, 500)),
						Daemon.instance.levels[i].localizedName + "\n" + Daemon.instance.levels[i].unlockRequirement + " " + _pointsNeededOn + "\n" + Daemon.instance.levels[i - 1].localizedName + " " + _toUnlock);
					GUI.color = Color.white;
				}
			}
		}
		
		GUI.EndScrollView(false);
		
		GUI.skin.button.normal.background = playBtnGFX;
		GUI.skin.button.active.background = playBtnPressedGFX;
		
		BGUI.SizeFont(GUI.skin.button, playButtonFontSize);
		
		if (Daemon.instance.levels[selectedLevel].unlocked || Daemon.instance.unlockAllLevels)
		{
			if (GUI.Button(BGUI.Normalize(playBtnRect), _play))
			{
				TryPlayLevel();
			}
		}
		else
		{
			GUI.color = Color.gray;
			if (GUI.Button(BGUI.Normalize(playBtnRect), _locked))
			{
			}
			GUI.color = Color.white;
			
		}
		
		GUI.skin.button.normal.background = normalBtn;
		GUI.skin.button.active.background = activeBtn;
	}
	
	public void TryPlayLevel()
	{
		if (Daemon.instance.levels[selectedLevel].unlocked || Daemon.instance.unlockAllLevels)
		{
			// Stores the chosen level in Daemon statics before loading LevelScene, where the level
			// name and score displays read Daemon.currentLevel.
			Daemon.currentLevel = selectedLevel;
			Daemon.instance.preloader.PrecachePrefabs();
			Daemon.LoadToMenu = "Loading";
			Application.LoadLevel("LevelScene");
			
		}
	}
	
	public bool IsSelectedLevelUnlocked()
	{
		// Expects selectedLevel inside the level range, which the clamp in OnGUI establishes.
		return Daemon.instance.levels[selectedLevel].unlocked || Daemon.instance.unlockAllLevels;
	}
}
