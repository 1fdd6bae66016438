/*
 * Each GUI pass, draws an upgrade detail panel and the player's credit total. Other code picks
 * what to show through the static target and targetLevel; disabling the panel clears both.
 */
using UnityEngine;

public class UpgradeDescriptionPanel : MonoBehaviour {
	#region Public Fields
	
	public Texture2D background;
	public GUISkin uiSkin;
	#endregion

	public Rect position = new Rect(600f, 150f, 324f, 200f);
	public int fontSize = 20;

	public Rect creditDisplayRect = new Rect(100f, 50f, 750f, 100f);
	public int creditDisplayFontSize = 24;
	
	#region Static Fields
	
	public static UpgradeData target;
	public static int targetLevel = -1;
	
	#endregion
	
	private string _credits;
	private string _cost;
	private string _credits_short;
	private string _purchased;
	
	public void Awake()
	{
		_credits = Localization.Translate("_Credits");
		_cost = Localization.Translate("_Cost");
		_credits_short = Localization.Translate("_Credits_SHORT");
		_purchased = Localization.Translate("_Purchased");
	}
	
	#region Monobehaviour overrides
	
	public void OnDisable() {
		target = null;
		targetLevel = -1;
	}
	
	public void OnGUI() {
		GUI.skin = uiSkin;
		BGUI.SizeFonts(uiSkin, fontSize);
	
		GUI.DrawTexture(BGUI.Normalize(position), background);
		if(target != null && targetLevel > -1) {
			// The alignment is restored after the label because the skin is shared.
			TextAnchor defaultAnchor = GUI.skin.label.alignment;
			GUI.skin.label.alignment = TextAnchor.UpperCenter;
			Rect textPosition = new Rect(position.x + 30, position.y + 30, position.width - 60, position.height - 60);
			// For a non-incremental upgrade, level is a bitmask: level 5 (binary 101) marks levels
			// 0 and 2 as purchased. For an incremental upgrade it is a count: level 2 marks levels
			// 0 and 1. Otherwise the cost is shown instead.
			if(!target.incremental && (target.level & (1 << targetLevel)) > 0 || target.incremental && target.level >= targetLevel+1){
				GUI.Label(BGUI.Normalize(textPosition), target.levelsInformation[targetLevel].name + "\n" +
					_purchased + "\n" +
				    target.levelsInformation[targetLevel].description);
			}
			else {
				GUI.Label(BGUI.Normalize(textPosition), target.levelsInformation[targetLevel].name + "\n" +
					_cost + ": " +
			        target.levelsInformation[targetLevel].cost + _credits_short + "\n" +
				    target.levelsInformation[targetLevel].description);
			}
			GUI.skin.label.alignment = defaultAnchor;

		}
		BGUI.SizeFont(GUI.skin.label, creditDisplayFontSize);
		GUI.skin.label.alignment = TextAnchor.UpperCenter;
		// Totals above one billion are shown as the fixed word Lots.
		if(Daemon.credits > 1000000000)
		{
			GUI.Label(BGUI.Normalize(creditDisplayRect), _credits + ": Lots");
		}
		else
		{
			GUI.Label(BGUI.Normalize(creditDisplayRect), _credits + ": " + Daemon.credits);
		}
	}
	
	#endregion
}
