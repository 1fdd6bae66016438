/*
 * Builds each scene component by hand under an inactive root, fills its public fields, then
 * activates the root so its start-up runs with those values, as on a scene load. Frames, clicks,
 * touches and key presses go through the Engine helpers, and Support reads back what the GUI drew
 * or which panel shows. Each test begins at the main menu through Support.StartMenu and then
 * checks drawn text, static game state in Daemon or Character, PlayerPrefs, or the components' own
 * fields. Private reads non-public fields by reflection where a component exposes no public state.
 */
using System;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Components that a scene places outside the two scenes of the start.</summary>
public class ComponentTests
{
	/// <summary>An inactive root that wakes, as a scene load does, once its fields are set.</summary>
	static GameObject Root()
	{
		GameObject root = new GameObject("Test");
		// Unity runs Awake and OnEnable only once an object becomes active, so keeping the root
		// off until every field is set means start-up sees the test's values rather than defaults.
		root.SetActive(false);
		return root;
	}

	static GameObject Child(GameObject parent, string name, params Type[] components)
	{
		GameObject go = new GameObject(name);
		// worldPositionStays false keeps the child's local position, rotation and scale at
		// identity under the parent; components are added in the order given.
		go.transform.SetParent(parent.transform, false);
		foreach (Type t in components) go.AddComponent(t);
		return go;
	}

	static T Private<T>(object target, string field)
	{
		// If the field name does not match, GetField returns null and the call throws
		// NullReferenceException.
		return (T)target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(target);
	}

	[Fact]
	public void TheImmediateLevelPickerMovesPlaysAndFollowsTheLock()
	{
		Support.StartMenu();
		GameObject root = Root();
		LevelSelect picker = Child(root, "Picker", typeof(LevelSelect)).GetComponent<LevelSelect>();
		picker.levelSelectSkin = new GUISkin();
		GameObject button = Child(root, "PlayButton", typeof(Renderer), typeof(LevelSelectPlayButton));
		TextMeshPro caption = Child(button, "Caption", typeof(TextMeshPro)).GetComponent<TextMeshPro>();
		root.SetActive(true);
		// Two frames let the picker start up and run a GUI pass before anything is checked.
		Engine.Frames(2);
		Assert.Equal(0, picker.selectedLevel);
		Assert.Equal("Play", caption.text);
		Assert.True(Support.Drawn("label", "Shallows\nHigh score: 0"));
		// A click on the left side at level 0 leaves the selection at 0.
		Engine.ClickAt(50f, 350f);
		Engine.Frame();
		Assert.Equal(0, picker.selectedLevel);
		for (int i = 0; i < 3; i++)
		{
			// Three right-side clicks leave the selection at 2, not 3.
			Engine.ClickAt(900f, 350f);
			Engine.Frame();
		}
		Assert.Equal(2, picker.selectedLevel);
		// After 100 more frames, level 2's lock text must be drawn and level 0's label must be
		// gone.
		Engine.Frames(100);
		Assert.True(Support.Drawn("label", "The Deep\n1500 points needed on\nKelp Forest to unlock"));
		Assert.False(Support.Drawn("label", "Shallows\nHigh score: 0"));
		Assert.True(Support.Drawn("button", "Locked"));
		Assert.Equal("Locked", caption.text);
		Assert.Equal(Color.red, button.GetComponent<Renderer>().material.color);
		// Clicking the Locked button does not load a scene.
		Support.Click("Locked");
		Assert.Equal("StartMenu", Application.loadedLevelName);
		// Unlocking level 2 in Daemon plus one frame is enough for the button to read Play again;
		// Play then loads LevelScene and stores the chosen index in Daemon.currentLevel.
		Daemon.instance.levels[2].unlocked = true;
		Engine.Frame();
		Support.Click("Play");
		Engine.Frame();
		Assert.Equal("LevelScene", Application.loadedLevelName);
		Assert.Equal(2, Daemon.currentLevel);
	}

	[Fact]
	public void TheImmediateUpgradeScreenShowsBuysAndKeepsTheHornInUse()
	{
		Support.StartMenu();
		// The first horn shown is already purchased, and 100 credits is below the Skewer's 200cr
		// cost.
		Daemon.credits = 100;
		GameObject root = Root();
		GameObject screen = Child(root, "UpgradeScreen");
		UpgradeSelector selector = Child(screen, "Horns").AddComponent<UpgradeSelector>();
		selector.upgradeName = "Horns";
		selector.uiSkin = new GUISkin();
		selector.area = new Rect(300f, 300f, 200f, 100f);
		selector.leftButtonGraphic = selector.rightButtonGraphic = new Texture2D(1, 1);
		selector.texturePanel = Child(screen, "Preview", typeof(DrawTexture)).GetComponent<DrawTexture>();
		selector.buyButton = Child(screen, "Buy").AddComponent<ClickInvoke>();
		selector.buyButton.text = "_Buy";
		selector.buyButton.isStatic = false;
		// The buy button calls TryPurchaseCurrentUpgrade on the selector instance itself (isStatic
		// false, targetObject its transform), so it buys whichever horn is showing.
		selector.buyButton.targetClass = "UpgradeSelector";
		selector.buyButton.targetObject = selector.transform;
		selector.buyButton.action = "TryPurchaseCurrentUpgrade";
		selector.buyButton.UIskin = new GUISkin();
		selector.buyButtonDisabled = Child(screen, "Disabled").AddComponent<GUILabel>();
		selector.buyButtonDisabled.text = "_Locked";
		selector.buyButtonPurchased = Child(screen, "Purchased").AddComponent<GUILabel>();
		selector.buyButtonPurchased.text = "_Purchased";
		Child(screen, "Description", typeof(UpgradeDescriptionPanel)).GetComponent<UpgradeDescriptionPanel>().uiSkin = new GUISkin();
		root.SetActive(true);
		Engine.Frames(2);
		Assert.True(Support.Drawn("label", "Purchased"));
		Assert.True(Support.Drawn("label", "Credits: 100"));
		// The selector area spans x 300..500 and y 300..400; this click just right of it moves to
		// the next horn, Skewer, which shows as Locked with no Buy button.
		Engine.ClickAt(520f, 330f);
		Engine.Frames(2);
		Assert.True(Support.Drawn("label", "Skewer\nCost: 200cr\nKeeps the fish it kills; with enough of them, it breaks mines."));
		Assert.True(Support.Drawn("label", "Locked"));
		Assert.False(Support.Drawn("button", "Buy"));
		// Credits are raised to 300 and the area's centre is clicked; two frames later Buy is
		// drawn in place of Locked.
		Daemon.credits = 300;
		Engine.ClickAt(400f, 350f);
		Engine.Frames(2);
		Support.Click("Buy");
		Engine.Frame();
		// The purchase deducts the cost: 300 - 200 = 100.
		Assert.Equal(100, Daemon.credits);
		Assert.True(Support.Drawn("label", "Skewer\nPurchased\nKeeps the fish it kills; with enough of them, it breaks mines."));
		Assert.True(Support.Drawn("label", "Purchased"));
		// Hiding the screen leaves the newly bought horn in use: Character.hornType is Skewer and
		// lastHornUsed holds 1, the int stored for it.
		screen.SetActive(false);
		Assert.Equal(HornType.Skewer, Character.hornType);
		Assert.Equal(1, PlayerPrefs.GetInt("lastHornUsed"));
		// The remaining 100 credits buy Body level 1 (upgrades[2]), leaving 0.
		Daemon.TryPurchaseUpgrade("Body");
		Assert.Equal(1, Daemon.instance.upgrades[2].level);
		Assert.Equal(0, Daemon.credits);
	}

	[Fact]
	public void ThePetPickerSetsThePetAndTheScrollersShowAndScrollTheirText()
	{
		Support.StartMenu();
		GameObject root = Root();
		PilotFishSelector picker = Child(root, "PetPicker", typeof(PilotFishSelector)).GetComponent<PilotFishSelector>();
		picker.NoneDescription = "Alone";
		// The description holds a literal backslash-n, which the picker draws as a real newline.
		picker.WreckingBallDescription = "Smash\\nthings";
		picker.ShieldDescription = picker.GunDescription = picker.PointsDescription = "Other";
		picker.skin = new GUISkin();
		picker.descriptionField = Child(root, "PetText", typeof(LabelScroller)).GetComponent<LabelScroller>();
		picker.descriptionField.style = new GUIStyle();
		LabelScroller credits = Child(root, "CreditsText", typeof(LabelScroller)).GetComponent<LabelScroller>();
		// With source Credits, the scroller takes the translated credits text, which starts with
		// CREDITS.
		credits.source = "Credits";
		credits.style = new GUIStyle();
		credits.scrollArea = new Rect(100f, 100f, 400f, 400f);
		root.SetActive(true);
		Engine.Frames(2);
		// One click on -> selects WreckingBall in Daemon and shows its description.
		Support.Click("->");
		Engine.Frame();
		Assert.Equal(PilotFishType.WreckingBall, Daemon.instance.selectedPetFish);
		Assert.True(Support.Drawn("label", "Smash\nthings"));
		Assert.StartsWith("CREDITS", credits.text);
		// Auto-scroll advances scrollPos.y by FrameTime * scrollSpeed each frame, so ten frames
		// add 10 * FrameTime * scrollSpeed.
		float before = Private<Vector2>(credits, "scrollPos").y;
		Engine.Frames(10);
		float after = Private<Vector2>(credits, "scrollPos").y;
		Assert.Equal(before + 10 * Engine.FrameTime * credits.scrollSpeed, after, 2);
		// A touch dragged from y 500 to y 460 lowers scrollPos.y by exactly 40; auto-scroll adds
		// nothing over those two frames.
		Engine.Touch(300f, 500f);
		Engine.Frame();
		Engine.Touch(300f, 460f);
		Engine.Frame();
		Assert.Equal(after - 40f, Private<Vector2>(credits, "scrollPos").y, 2);
	}

	[Fact]
	public void ASliderChangesAStaticFieldOrAComponentsField()
	{
		Support.StartMenu();
		GameObject root = Root();
		GUISlider volume = Child(root, "VolumeSlider", typeof(GUISlider)).GetComponent<GUISlider>();
		// The volume slider keeps its default isStatic, so it writes the static Daemon.volume; its
		// default position covers the point (150, 210).
		volume.targetClass = "Daemon";
		volume.fieldName = "volume";
		DrawTexture texture = Child(root, "Texture", typeof(DrawTexture)).GetComponent<DrawTexture>();
		GUISlider opacity = Child(root, "OpacitySlider", typeof(GUISlider)).GetComponent<GUISlider>();
		opacity.isStatic = false;
		opacity.targetClass = "DrawTexture";
		opacity.targetObject = texture.transform;
		opacity.fieldName = "opacity";
		opacity.sliderPosition = new Rect(100f, 400f, 200f, 50f);
		// The label key is translated before drawing, so _Volume shows as Volume.
		opacity.label = "_Volume";
		opacity.labelStyle = new GUIStyle();
		root.SetActive(true);
		Engine.Frames(2);
		// Each click carries a slider value; one frame later that value is found in the static
		// field, or for the second slider in the DrawTexture's opacity.
		Engine.ClickAt(150f, 210f, 0.3f);
		Engine.Frame();
		Assert.Equal(0.3f, Daemon.volume);
		Engine.ClickAt(150f, 440f, 0.6f);
		Engine.Frame();
		Assert.Equal(0.6f, texture.opacity);
		Assert.True(Support.Drawn("label", "Volume"));
	}

	[Fact]
	public void ComponentsSwitchScenesByNameAndByIndex()
	{
		Support.StartMenu();
		Daemon.currentLevel = 0;
		GameObject root = Root();
		ClickLoad byName = Child(root, "ByName", typeof(ClickLoad)).GetComponent<ClickLoad>();
		byName.text = "Dive";
		byName.lvlToLoad = "LevelScene";
		byName.btnStyle = new GUIStyle();
		ClickInvoke invoke = Child(root, "Invoke", typeof(ClickInvoke)).GetComponent<ClickInvoke>();
		invoke.text = "_Play";
		invoke.targetClass = "Daemon";
		// Invoking Daemon.PlayButtonClick shows GPLoginPanel rather than loading a scene.
		invoke.action = "PlayButtonClick";
		invoke.UIskin = new GUISkin();
		root.SetActive(true);
		Engine.Frames(2);
		Support.Click("Play");
		Engine.Frame();
		Assert.True(Support.Showing("GPLoginPanel"));
		Support.Click("Dive");
		Engine.Frame();
		Assert.Equal("LevelScene", Application.loadedLevelName);

		root = Root();
		ClickLoad byIndex = Child(root, "ByIndex", typeof(ClickLoad)).GetComponent<ClickLoad>();
		byIndex.text = "Back";
		// A numeric lvlToLoad loads by build index; index 0 is StartMenu here, and EscLoad's 1
		// below is LevelScene.
		byIndex.lvlToLoad = "0";
		byIndex.btnStyle = new GUIStyle();
		root.SetActive(true);
		Engine.Frame();
		Support.Click("Back");
		Engine.Frames(3);
		Assert.Equal("StartMenu", Application.loadedLevelName);
		Support.Press("Settings");
		GameObject escRoot = Root();
		Child(escRoot, "Esc", typeof(EscLoad)).GetComponent<EscLoad>().lvlToLoad = "1";
		escRoot.SetActive(true);
		// Escape loads the level even with the Settings panel open.
		Engine.PressKey(KeyCode.Escape);
		Engine.Frame();
		Assert.Equal("LevelScene", Application.loadedLevelName);
	}

	[Fact]
	public void TheExpiryCheckShowsOneObjectByTheDateAndNamesIt()
	{
		Support.StartMenu();
		// One date a year ahead and one a year behind; the year alone decides expiry, so month 3
		// and day 7 stay fixed.
		foreach (int year in new[] { DateTime.Now.Year + 1, DateTime.Now.Year - 1 })
		{
			GameObject root = Root();
			VersionControl check = Child(root, "Version", typeof(GUIText), typeof(VersionControl)).GetComponent<VersionControl>();
			check.ExpiryYYYY = year;
			check.ExpiryMM = 3;
			check.ExpiryDD = 7;
			check.ShowIfExpired = Child(root, "Expired");
			check.ShowIfUnexpired = Child(root, "Unexpired");
			// No frame is run before the asserts, so the check and the text are done during
			// activation.
			root.SetActive(true);
			bool expired = year < DateTime.Now.Year;
			Assert.Equal(expired, check.ShowIfExpired.activeSelf);
			Assert.Equal(!expired, check.ShowIfUnexpired.activeSelf);
			// The date is shown as year.month.day without zero padding: 3 and 7 give .3.7.
			Assert.Equal("Best if eaten by: " + year + ".3.7", check.GetComponent<GUIText>().text);
		}
	}

	[Fact]
	public void FpsShowsTheRateAndTheLowestOrTurnsItselfOff()
	{
		Support.StartMenu();
		GameObject shown = new GameObject("Fps", typeof(GUIText), typeof(FPS));
		FPS alone = new GameObject("NoText", typeof(FPS)).GetComponent<FPS>();
		// At the engine's fixed frame time the rate settles at 50, so after 80 frames both the
		// two-decimal rate and the whole-number lowest read 50, in green; the FPS with no GUIText
		// has disabled itself.
		Engine.Frames(80);
		Assert.Equal("50.00 FPS -- Lowest=50", shown.GetComponent<GUIText>().text);
		Assert.Equal(Color.green, shown.GetComponent<GUIText>().material.color);
		Assert.False(alone.enabled);
	}

	[Fact]
	public void TheObjectHelpersDoWhatTheySay()
	{
		Support.StartMenu();
		GameObject root = Root();
		Renderer source = Child(root, "Source", typeof(Renderer)).GetComponent<Renderer>();
		CopyRendererState copy = Child(root, "Copy", typeof(Renderer), typeof(CopyRendererState)).GetComponent<CopyRendererState>();
		copy.copyMe = source;
		copy.additionalFX = new[] { Child(root, "Fx") };
		GameObject reference = Child(root, "Reference");
		HierarchyActiveLink link = Child(root, "Link", typeof(HierarchyActiveLink)).GetComponent<HierarchyActiveLink>();
		link.reference = reference;
		link.slave = new[] { Child(root, "Slave") };
		GameObject ios = Child(root, "Ios", typeof(ActivateOnIOS));
		GameObject android = Child(root, "Android", typeof(ActivateOnAndroid));
		GameObject kept = Child(root, "Kept");
		// Chances of 0 and 2 lie outside a 0..1 random roll, so the kept and destroyed outcomes do
		// not depend on the roll.
		kept.AddComponent<RandomDestruct>().chance = 0f;
		GameObject gone = Child(root, "Gone");
		gone.AddComponent<RandomDestruct>().chance = 2f;
		TextMeshPro label = Child(root, "Label", typeof(TextMeshPro)).GetComponent<TextMeshPro>();
		// The translator trims surrounding spaces and translates the key, turning "  _Play " into
		// Play.
		label.text = "  _Play ";
		label.gameObject.AddComponent<TextMeshProTranslator>();
		root.SetActive(true);
		Engine.Frames(2);
		// One frame after the source renderer is disabled and the reference is deactivated, the
		// copy, its extra effects and the linked slave all follow.
		source.enabled = false;
		reference.SetActive(false);
		Engine.Frame();
		Assert.False(copy.GetComponent<Renderer>().enabled);
		Assert.False(copy.additionalFX[0].activeSelf);
		Assert.False(link.slave[0].activeSelf);
		// Unity's overloaded == reports destroyed objects as null: the iOS-only and chance-2
		// objects are gone, while the Android and chance-0 ones remain.
		Assert.True(ios == null && gone == null);
		Assert.True(android != null && kept != null);
		Assert.Equal("Play", label.text);
		// OSUtil reports no low-end device flags in the test run.
		Assert.False(OSUtil.IsLowProcessor || OSUtil.IsSmallScreen || OSUtil.IsLowMemory);
	}

	[Fact]
	public void BlinkersPannersAndScalersFollowTheirRules()
	{
		Support.StartMenu();
		GameObject root = Root();
		GameObject blinking = Child(root, "Blink", typeof(Renderer), typeof(TextureBlinker));
		TextureBlinker blinker = blinking.GetComponent<TextureBlinker>();
		GameObject jittered = Child(root, "Jitter", typeof(Renderer), typeof(TextureBlinker), typeof(TextureBlinkerEntropy));
		UVPanner panner = Child(root, "Pan", typeof(Renderer), typeof(UVPanner)).GetComponent<UVPanner>();
		panner.amount = new Vector2(30f, -30f);
		GameObject parent = Child(root, "Parent");
		parent.transform.localScale = new Vector3(2f, 4f, 1f);
		FixedLossyScale fixedScale = Child(parent, "Fixed", typeof(FixedLossyScale)).GetComponent<FixedLossyScale>();
		FixedLossyScale button = Child(parent, "Button", typeof(FixedLossyScale)).GetComponent<FixedLossyScale>();
		button.sizeFamily = "button";
		GUIAspectAnchor anchor = Child(root, "Anchor", typeof(GUIAspectAnchor)).GetComponent<GUIAspectAnchor>();
		anchor.move = true;
		anchor.transform.localPosition = new Vector3(4f, 1f, 0f);
		root.SetActive(true);
		Engine.Frames(2);
		// TextureBlinkerEntropy is gone after start-up and has moved its blinker's rate away from
		// 3.3.
		Assert.Null(jittered.GetComponent<TextureBlinkerEntropy>());
		Assert.NotEqual(3.3f, jittered.GetComponent<TextureBlinker>().blinkRate);
		// The tint lerps black to white by 0.5 + 0.5 * sin(time * rate), so the factor stays
		// within 0..1.
		float t = 0.5f + Mathf.Sin(Time.time * blinker.blinkRate) * 0.5f;
		Assert.Equal(Color.Lerp(Color.black, Color.white, t), blinking.GetComponent<Renderer>().material.GetColor("_TintColor"));
		Vector2 offset = panner.GetComponent<Renderer>().material.GetTextureOffset("_MainTex");
		Assert.True(offset.x >= 0f && offset.x < 1f && offset.y >= 0f && offset.y < 1f);
		// The offset wraps into [0, 1): with amount (30, -30), x lands at 0.2 and y at 0.8, which
		// is -0.2 wrapped.
		Assert.Equal(new Vector3(0.2f, 0.8f, 0f), new Vector3(offset.x, offset.y, 0f));
		// FixedLossyScale divides out the parent's (2, 4, 1) scale, giving local (0.5, 0.25, 1);
		// with sizeFamily button, the lossy scale is 0.15 on every axis instead.
		Assert.Equal(new Vector3(0.5f, 0.25f, 1f), fixedScale.transform.localScale);
		Assert.Equal(new Vector3(0.15f, 0.15f, 0.15f), button.transform.lossyScale);
		// At the test's screen aspect the anchor scales x by 0.75, so local x moves from 4 to 4 *
		// 0.75 = 3.
		Assert.Equal(new Vector3(3f, 1f, 0f), anchor.transform.localPosition);
		Assert.Equal(new Vector3(0.75f, 1f, 1f), anchor.transform.localScale);
	}

	[Fact]
	public void ThePreloaderCopiesItsPrefabsOnceAndTheScrollResetterFollowsTheContent()
	{
		Support.StartMenu();
		Daemon.instance.preloader.instantiateOnLoad = new Transform[] { Engine.NewPrefab("Cached").transform };
		Daemon.instance.preloader.PrecachePrefabs();
		Daemon.instance.preloader.PrecachePrefabs();
		// Even after two PrecachePrefabs calls there is exactly one clone; Single throws on none
		// or more than one.
		GameObject cached = Engine.LiveObjects().Single(go => go.name == "Cached(Clone)");
		Assert.False(cached.activeSelf);
		// The clone is parked inactive at -100000 on every axis.
		Assert.Equal(new Vector3(-100000f, -100000f, -100000f), cached.transform.position);

		GameObject root = Root();
		GameObject view = new GameObject("View", typeof(RectTransform));
		view.transform.SetParent(root.transform, false);
		ScrollRect scroll = view.AddComponent<ScrollRect>();
		scroll.content = (RectTransform)new GameObject("Content", typeof(RectTransform)).transform;
		scroll.content.sizeDelta = new Vector2(50f, 50f);
		scroll.horizontalScrollbar = Child(view, "HorizontalBar", typeof(Scrollbar)).GetComponent<Scrollbar>();
		scroll.verticalScrollbar = Child(view, "VerticalBar", typeof(Scrollbar)).GetComponent<Scrollbar>();
		view.AddComponent<ScrollViewReseterUI>();
		GameObject list = new GameObject("List", typeof(RectTransform));
		list.transform.SetParent(root.transform, false);
		// The second ScrollRect shares the 50x50 content but has only a vertical bar; errorCount 0
		// below shows the missing horizontal bar logs no error.
		ScrollRect listScroll = list.AddComponent<ScrollRect>();
		listScroll.content = scroll.content;
		listScroll.verticalScrollbar = Child(list, "ListBar", typeof(Scrollbar)).GetComponent<Scrollbar>();
		list.AddComponent<ScrollViewReseterUI>();
		root.SetActive(true);
		Engine.Frames(2);
		// With 50x50 content, scrolling and the bars are switched off on both views.
		Assert.False(scroll.horizontal || scroll.horizontalScrollbar.gameObject.activeSelf);
		Assert.False(listScroll.vertical || listScroll.verticalScrollbar.gameObject.activeSelf);
		Assert.Equal(0, Debug.errorCount);
		// Growing the content to 500x500 turns both scroll directions and the horizontal bar back
		// on after one frame.
		scroll.content.sizeDelta = new Vector2(500f, 500f);
		Engine.Frame();
		Assert.True(scroll.horizontal && scroll.vertical && scroll.horizontalScrollbar.IsActive());
		scroll.horizontalNormalizedPosition = 0.3f;
		// Deactivating the root resets the horizontal position from 0.3 to 1.
		root.SetActive(false);
		Assert.Equal(1f, scroll.horizontalNormalizedPosition);
	}
}
