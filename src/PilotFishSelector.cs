/*
 * Lets the player choose a pilot fish in an immediate-mode panel scaled from a 1024×768 layout.
 * Arrow buttons change an index, which is clamped and written to Daemon.instance.selectedPetFish
 * on every OnGUI pass. Update eases a scroll strip toward that fish's slot, and the strip shows
 * one texture per fish type. Textures and descriptions are found by reflection from the enum
 * member names.
 */
using System;
using System.Reflection;
using UnityEngine;

public class PilotFishSelector : MonoBehaviour {
	#region Public Fields
	
	public Texture2D NoneFish;
	public Texture2D WreckingBallFish;
	public Texture2D ShieldFish;
	public Texture2D GunFish;
	public Texture2D PointsFish;
	public string NoneDescription;
	public string WreckingBallDescription;
	public string ShieldDescription;
	public string GunDescription;
	public string PointsDescription;
	public Texture2D shortButton;
	
	#endregion
	
	#region Private Fields
	
	/// <summary>
	/// Used as an index into Enum.GetNames and also cast straight to PilotFishType, so the two line
	/// up only when members are numbered 0 upward without gaps.
	/// </summary>
	private int selected;
	
	#endregion
	
	#region Inspector-visible Fields
	
	public GUISkin skin;
	public LabelScroller descriptionField;
	public Rect screenArea = new Rect(100f, 450f, 50f, 50f);
	
	#endregion
	
	private Vector2 scrollPos = Vector2.zero;
	
	#region Monobehaviour overrides
	
	public void Start() {
		selected = (int)Daemon.instance.selectedPetFish;
		// Turns literal backslash-n sequences typed into the inspector strings into real line
		// breaks.
		NoneDescription = NoneDescription.Replace("\\n", "\n");
		WreckingBallDescription = WreckingBallDescription.Replace("\\n", "\n");
		ShieldDescription = ShieldDescription.Replace("\\n", "\n");
		GunDescription = GunDescription.Replace("\\n", "\n");
		PointsDescription = PointsDescription.Replace("\\n", "\n");
	}
	
	public void Update()
	{
		float newX = selected * screenArea.width;
		// Each frame closes a 5 times deltaTime share of the gap to selected times the slot width,
		// so the strip slides and settles on the chosen fish.
		scrollPos = new Vector2(Mathf.Lerp(scrollPos.x, newX, 5f * Time.deltaTime), scrollPos.y);
	}
	
	
	public void OnGUI() {
		// Scales all GUI drawing from 1024×768 reference coordinates to the screen, so screenArea
		// and the button rects are in reference units.
		GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(Screen.width / 1024.0f, Screen.height / 768.0f, 1));
		GUI.skin = skin;
		
		// The shared skin's button background and font size are saved here and restored below, so
		// the small arrow styling does not leak into other GUI code.
		Texture2D current = GUI.skin.button.normal.background;
		GUI.skin.button.normal.background = shortButton;
		
		int currentFontSize = GUI.skin.button.fontSize;
		
		GUI.skin.button.fontSize = 12;
		
		if(selected <= 0) GUI.color = Color.gray;		
			
		if (GUI.Button(new Rect(screenArea.x - screenArea.width * 0.55f, screenArea.y + screenArea.height * 0.25f, screenArea.width * 0.5f, screenArea.height * 0.5f), "<-")) {
			selected--;
		}
		
		GUI.color = Color.white;
		if(selected >= Enum.GetNames(typeof(PilotFishType)).Length - 1) GUI.color = Color.gray;		
		
		if (GUI.Button(new Rect(screenArea.x + screenArea.width * 1.05f, screenArea.y + screenArea.height * 0.25f, screenArea.width * 0.5f, screenArea.height * 0.5f), "->")) {
			selected++;
		}
		
		GUI.color = Color.white;
		
		selected = Mathf.Clamp(selected, 0, Enum.GetNames(typeof(PilotFishType)).Length - 1);
		
		GUI.skin.button.fontSize = currentFontSize;
		
		GUI.skin.button.normal.background = current;

		Daemon.instance.selectedPetFish = (PilotFishType)selected;
		
		// Builds the field name from the enum name, for example Shield gives ShieldDescription.
		// Every enum member needs a public instance field with that exact name.
		descriptionField.text = typeof(PilotFishSelector).
			GetField(Enum.GetNames(typeof(PilotFishType))[selected] + "Description", BindingFlags.Public | BindingFlags.Instance).GetValue(this) as string;
		
		Rect scrollerRect = new Rect(0f, 0f, screenArea.width * Enum.GetNames(typeof(PilotFishType)).Length, screenArea.height);
		
		scrollPos = GUI.BeginScrollView(screenArea, scrollPos, scrollerRect, GUIStyle.none, GUIStyle.none);
		string[] fishNames = Enum.GetNames(typeof (PilotFishType));
		for (int i = 0; i < fishNames.Length; i++)
		{
			Texture2D fishTexture =
				typeof (PilotFishSelector).GetField(fishNames[i] + "Fish", BindingFlags.Public | BindingFlags.Instance).
				            GetValue(this) as Texture2D;
			// A fish field that exists but has no texture assigned is skipped, leaving its slot
			// empty.
			if (fishTexture != null)
			{
				GUI.DrawTexture(new Rect(screenArea.width * i, 0f, screenArea.width, screenArea.height), fishTexture);
			}
		}
		GUI.EndScrollView(false);
	}
	
	#endregion
}
