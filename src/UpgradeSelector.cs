/*
 * Draws an IMGUI carousel for one upgrade, found by name in Daemon's upgrades, and tracks which
 * tier is selected. Ownership depends on the mode: for non-incremental upgrades, level is a
 * bitmask (bit i set means tier i is owned); for incremental ones, it counts the tiers bought in
 * order. OnEnable picks the starting tier from the current horn, pet or last purchase. OnGUI draws
 * arrows, the scrolling images and a click area, and pushes the selection to
 * UpgradeDescriptionPanel and texturePanel. Update eases the scroll and chooses which buy-button
 * state shows. OnDisable commits an owned horn or pet choice.
 */
using System;
using UnityEngine;

public class UpgradeSelector : MonoBehaviour
{
	public void Awake()
	{
		// Daemon.instance must already exist when this Awake runs. The first upgrade with the
		// matching name is used, and target stays null when none matches.
		foreach (UpgradeData upgrade in Daemon.instance.upgrades)
		{
			if (upgrade.name != this.upgradeName)
			{
				continue;
			}
			this.target = upgrade;
			if (this.target.incremental)
			{
				// For incremental upgrades this selects the last tier bought; e.g. level 3 selects
				// index 2, and level 0 selects 0.
				this.selectedLevel = Mathf.Max(this.target.level - 1, 0);
			}
			break;
		}
		if (this.target == null)
		{
			UnityEngine.Debug.LogError(string.Concat("Upgrade ", this.upgradeName, " NOT FOUND!"));
		}
		// The blank texture is loaded once and shared by all selectors.
		if (UpgradeSelector.blank == null)
		{
			UpgradeSelector.blank = Resources.Load("blank", typeof(Texture2D)) as Texture2D;
		}
	}

	public void OnDisable()
	{
		// Commits the choice only when the selected tier is owned. For a bitmask, level 5 (binary
		// 101) owns tiers 0 and 2, so selectedLevel 2 gives 5 & 4 > 0. For an incremental upgrade,
		// level 3 owns indexes 0 to 2.
		if ((!this.target.incremental && (this.target.level & 1 << this.selectedLevel) > 0) || (this.target.incremental && this.target.level >= this.selectedLevel + 1))
		{
			if (this.upgradeName == "Horns")
			{
				// The tier index is cast to HornType, so the order of levelsInformation has to
				// match the enum order; the same holds for pets below.
				Character.hornType = (HornType)this.selectedLevel;
				PlayerPrefs.SetInt("lastHornUsed", this.selectedLevel);
			}
			else if (this.upgradeName == "Pets")
			{
				Daemon.instance.selectedPetFish = (PilotFishType)this.selectedLevel;
				PlayerPrefs.SetInt("lastPilotfishUsed", this.selectedLevel);
			}
		}
	}

	public void OnEnable()
	{
		if (this.target.incremental)
		{
			// With nothing bought, the selection goes to 0 and the preview texture is left as it
			// was.
			if (this.target.level - 1 < 0)
			{
				this.selectedLevel = 0;
			}
			else
			{
				this.selectedLevel = this.target.level - 1;
				this.texturePanel.tex = this.target.levelsInformation[this.selectedLevel].preview;
			}
		}
		else if (this.upgradeName == "Horns")
		{
			this.selectedLevel = (int)Character.hornType;
			this.texturePanel.tex = this.target.levelsInformation[this.selectedLevel].preview;
		}
		else if (this.upgradeName == "Pets")
		{
			this.selectedLevel = (int)Daemon.instance.selectedPetFish;
			this.texturePanel.tex = this.target.levelsInformation[this.selectedLevel].preview;
		}
		// Jumps straight to the selected slot with no easing; Update eases only later changes.
		this.scrollPos = new Vector2(this.selectedLevel * this.normalizedScrollerRectWidth, this.scrollPos.y);
	}

	public void OnGUI()
	{
		// The skin's button backgrounds are shared, so the original ones are saved here and
		// restored at the end of OnGUI.
		GUI.depth = 3;
		GUI.skin = this.uiSkin;
		Texture2D normal = GUI.skin.button.normal.background;
		Texture2D active = GUI.skin.button.active.background;
		Texture2D hover = GUI.skin.button.hover.background;
		GUI.DrawTexture(ELLEVEX.Normalize(this.area), this.boxGraphic);
		GUI.skin.button.hover.background = null;
		// This only raises opacity for an owned tier; the 0.25 dimming is set only in the click
		// handlers.
		if ((!this.target.incremental && (this.target.level & 1 << this.selectedLevel) > 0) || (this.target.incremental && this.target.level >= this.selectedLevel + 1))
		{
			this.texturePanel.opacity = 1f;
		}
		if (this.leftButtonGraphic != null && this.rightButtonGraphic != null)
		{
			// The grey tint at either end is only visual; clicks are still clamped to the valid
			// range.
			if (this.selectedLevel == 0)
			{
				GUI.color = Color.gray;
			}
			Rect rect = ELLEVEX.Normalize(this.area);
			// buttonArea holds fractions of the normalized box; e.g. the default x of -0.2 places
			// the left arrow a fifth of the box width to its left.
			rect.x = rect.x + rect.width * this.buttonArea.x;
			rect.y = rect.y + rect.height * this.buttonArea.y;
			rect.width = rect.width * this.buttonArea.width;
			rect.height = rect.height * this.buttonArea.height;
			GUI.skin.button.normal.background = this.leftButtonGraphic;
			GUI.skin.button.active.background = this.leftButtonPressedGraphic;
			if (GUI.Button(rect, string.Empty))
			{
				this.selectedLevel = Mathf.Max(this.selectedLevel - 1, 0);
				UpgradeDescriptionPanel.target = this.target;
				UpgradeDescriptionPanel.targetLevel = this.selectedLevel;
				this.texturePanel.opacity = ((!this.target.incremental && (this.target.level & 1 << this.selectedLevel) > 0) || (this.target.incremental && this.target.level >= this.selectedLevel + 1) ? 1f : 0.25f);
				this.texturePanel.tex = this.target.levelsInformation[this.selectedLevel].preview;
			}
			GUI.color = Color.white;
			if (this.selectedLevel == this.target.levelsInformation.Length - 1)
			{
				GUI.color = Color.gray;
			}
			// The right arrow reuses buttonArea with x forced to 1, so it starts at the box's
			// right edge.
			Rect normalized = this.buttonArea;
			normalized.x = 1f;
			rect = ELLEVEX.Normalize(this.area);
			rect.x = rect.x + rect.width * normalized.x;
			rect.y = rect.y + rect.height * normalized.y;
			rect.width = rect.width * normalized.width;
			rect.height = rect.height * normalized.height;
			GUI.skin.button.normal.background = this.rightButtonGraphic;
			GUI.skin.button.active.background = this.rightButtonPressedGraphic;
			if (GUI.Button(rect, string.Empty))
			{
				this.selectedLevel = Mathf.Min(this.selectedLevel + 1, this.target.levelsInformation.Length - 1);
				UpgradeDescriptionPanel.target = this.target;
				UpgradeDescriptionPanel.targetLevel = this.selectedLevel;
				this.texturePanel.opacity = ((!this.target.incremental && (this.target.level & 1 << this.selectedLevel) > 0) || (this.target.incremental && this.target.level >= this.selectedLevel + 1) ? 1f : 0.25f);
				this.texturePanel.tex = this.target.levelsInformation[this.selectedLevel].preview;
			}
		}
		// The content is one scrollAreaWidth slot per tier, and the scroll bars are hidden by
		// GUIStyle.none.
		this.scrollPos = GUI.BeginScrollView(ELLEVEX.Normalize(new Rect(this.area.x + (this.area.width - this.scrollAreaWidth) * 0.5f, this.area.y, this.scrollAreaWidth, this.area.height)), this.scrollPos, ELLEVEX.Normalize(new Rect(0f, 0f, this.target.levelsInformation.Length * this.scrollAreaWidth, this.area.height)), GUIStyle.none, GUIStyle.none);
		for (int i = 0; i < this.target.levelsInformation.Length; i++)
		{
			// Only tiers within one slot of the scroll position are drawn. E.g. with a slot width
			// of 200 and scrollPos.x 200, tier 0 is skipped (200 >= 199) and tier 2 is skipped
			// (200 <= 201), so only tier 1 shows once the scroll settles.
			if (!(this.scrollPos.x >= (i + 1) * this.normalizedScrollerRectWidth - 1f || this.scrollPos.x <= (i - 1) * this.normalizedScrollerRectWidth + 1f || this.target.levelsInformation[i].image == null))
			{
				GUI.color = Color.white;
				if (!this.target.levelsInformation[i].unlocked)
				{
					GUI.color = Color.gray;
				}
				GUI.DrawTexture(ELLEVEX.Normalize(new Rect(i * this.scrollAreaWidth + (this.scrollAreaWidth - this.upgradeGraphicDims.x) / 2f, 0f, this.upgradeGraphicDims.x, this.upgradeGraphicDims.y)), this.target.levelsInformation[i].image, ScaleMode.ScaleToFit);
			}
		}
		GUI.EndScrollView();
		GUI.color = Color.white;
		// Font size and alignment are changed only for the name label and restored right after.
		int fontSize = GUI.skin.label.fontSize;
		ELLEVEX.SizeFonts(GUI.skin, this.labelFontSize);
		TextAnchor alignment = GUI.skin.label.alignment;
		GUI.skin.label.alignment = TextAnchor.UpperCenter;
		GUI.Label(ELLEVEX.Normalize(new Rect(this.area.x, this.area.y + this.labelOffset, this.area.width, this.area.height - this.labelOffset)), this.target.localizedName);
		GUI.skin.label.alignment = alignment;
		GUI.skin.label.fontSize = fontSize;
		// Blank backgrounds make the button below an invisible click area over the centre slot,
		// which shows the current tier in the description and preview panels.
		GUI.skin.button.normal.background = UpgradeSelector.blank;
		GUI.skin.button.active.background = UpgradeSelector.blank;
		if (GUI.Button(ELLEVEX.Normalize(new Rect(this.area.x + (this.area.width - this.scrollAreaWidth) * 0.5f, this.area.y, this.scrollAreaWidth, this.area.height)), string.Empty))
		{
			UpgradeDescriptionPanel.target = this.target;
			UpgradeDescriptionPanel.targetLevel = this.selectedLevel;
			this.texturePanel.opacity = ((!this.target.incremental && (this.target.level & 1 << this.selectedLevel) > 0) || (this.target.incremental && this.target.level >= this.selectedLevel + 1) ? 1f : 0.25f);
			this.texturePanel.tex = this.target.levelsInformation[this.selectedLevel].preview;
		}
		GUI.skin.button.normal.background = normal;
		GUI.skin.button.active.background = active;
		GUI.skin.button.hover.background = hover;
	}

	public void Start()
	{
		// Slot spacing in scroll units; e.g. with scrollAreaWidth 100 and width43 2048, slots are
		// 200 apart.
		this.normalizedScrollerRectWidth = this.scrollAreaWidth / 1024f * ELLEVEX.width43;
		// Start runs after the first OnEnable, so the jump to the selected slot is made again with
		// this width.
		this.scrollPos = new Vector2(this.selectedLevel * this.normalizedScrollerRectWidth, this.scrollPos.y);
	}

	public void TryPurchaseCurrentUpgrade()
	{
		// An incremental upgrade always buys its next tier, whatever is selected; other upgrades
		// buy the selected tier.
		if (this.target.incremental)
		{
			this.target.Purchase();
			return;
		}
		this.target.Purchase(this.selectedLevel);
	}

	public void Update()
	{
		float newX = this.selectedLevel * this.normalizedScrollerRectWidth;
		// Each frame covers a 5 × deltaTime share of the remaining gap; at 60 fps that is about 8%
		// per frame.
		this.scrollPos = new Vector2(Mathf.Lerp(this.scrollPos.x, newX, 5f * Time.deltaTime), this.scrollPos.y);
		if (this.target == null || this.selectedLevel <= -1)
		{
			this.buyButton.enabled = false;
			this.buyButtonDisabled.enabled = true;
			this.buyButtonPurchased.enabled = false;
			return;
		}
		// An owned tier shows the purchased label; the incremental test level > selectedLevel
		// matches the >= selectedLevel + 1 check used elsewhere.
		if ((!this.target.incremental && (this.target.level & 1 << this.selectedLevel) > 0) || (this.target.incremental && this.target.level > this.selectedLevel))
		{
			this.buyButton.enabled = false;
			this.buyButtonDisabled.enabled = false;
			this.buyButtonPurchased.enabled = true;
			return;
		}
		// A tier is buyable only when it is affordable and, for an incremental upgrade, is the
		// next tier; e.g. with level 2, index 2 can be bought and index 3 cannot.
		if (this.target.levelsInformation[this.selectedLevel].cost <= Daemon.credits && (!this.target.incremental || this.target.level >= this.selectedLevel))
		{
			this.buyButton.enabled = true;
			this.buyButtonDisabled.enabled = false;
			this.buyButtonPurchased.enabled = false;
			return;
		}
		this.buyButton.enabled = false;
		this.buyButtonDisabled.enabled = true;
		this.buyButtonPurchased.enabled = false;
	}

	public Rect area = new Rect(0f, 0f, 200f, 100f);

	/// <summary>
	/// Fractions of area that place the left arrow; the right arrow copies y, width and height.
	/// </summary>
	public Rect buttonArea = new Rect(-0.2f, 0.2f, 0.2f, 0.2f);

	public float labelOffset;

	public int labelFontSize = 20;

	public Texture2D leftButtonGraphic;

	public Texture2D leftButtonPressedGraphic;

	public Texture2D rightButtonGraphic;

	public Texture2D rightButtonPressedGraphic;

	public Texture2D boxGraphic;

	public GUISkin uiSkin;

	public DrawTexture texturePanel;

	public ClickInvoke buyButton;

	public GUILabel buyButtonDisabled;

	public GUILabel buyButtonPurchased;

	/// <summary>
	/// Width of one carousel slot in the same units as area, before ELLEVEX.Normalize.
	/// </summary>
	public float scrollAreaWidth = 100f;

	public Vector2 upgradeGraphicDims = new Vector2(100f, 100f);

	public string upgradeName = string.Empty;

	/// <summary>
	/// Index into target.levelsInformation for the tier shown and acted on.
	/// </summary>
	private int selectedLevel;

	private UpgradeData target;

	private Vector2 scrollPos = Vector2.zero;

	/// <summary>
	/// Recomputed in Start; this default holds only until then.
	/// </summary>
	private float normalizedScrollerRectWidth = 200f;

	private static Texture2D blank;
}
