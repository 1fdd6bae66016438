// The engine's part: the two scenes and the PointDisplay prefab, built in code from the project's
// own components, standing in for the engine's scene files. Art, sound and fonts are blank
// placeholders; the scripts do the rest.
using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Builds each scene entirely in code when it is registered: it creates objects, adds the project's
/// components, and wires their fields and button callbacks.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// One 1x1 texture is shared by every preview, image and GUI texture field set below.
	/// </summary>
	static readonly Texture2D blank = new Texture2D(1, 1) { name = "blank" };
	static readonly string[] levelChances = { "bigFish", "midFish", "lilFish", "zigFish", "gunFish", "shieldFish", "anchor", "mine", "upwelling", "shootingmine" };

	/// <summary>
	/// The builder methods are registered by name, and PointDisplay is made as a TextMeshPro prefab
	/// with an upward movement vector and a selfDestructTimer of 1, then registered as an asset
	/// under the same name.
	/// </summary>
	public static void Register()
	{
		Engine.RegisterScene("StartMenu", BuildStartMenu);
		Engine.RegisterScene("LevelScene", BuildLevelScene);
		GameObject point = Engine.NewPrefab("PointDisplay", typeof(TextMeshPro));
		point.AddComponent<AutoMove>().movement = new Vector3(0f, 1f, 0f);
		point.AddComponent<AutoDestruct>().selfDestructTimer = 1f;
		Engine.RegisterAsset("PointDisplay", point);
	}

	// ---- helpers ----
	static GameObject Obj(string name, Transform parent, params Type[] components)
	{
		GameObject go = new GameObject(name);
		// SetParent with false keeps the new object's local transform as is, rather than holding
		// its world position.
		if (parent != null) go.transform.SetParent(parent, false);
		foreach (Type t in components) go.AddComponent(t);
		return go;
	}

	static GameObject Prefab(string name, params Type[] components) { return Engine.NewPrefab(name, components); }

	static T Add<T>(GameObject go) where T : Component { return go.AddComponent<T>(); }

	static GameObject Panel(string name, Transform parent)
	{
		// Panels are created inactive; showing one is left to PanelHandlerUI, whose defaultPanel
		// is set in BuildStartMenu.
		GameObject go = Obj(name, parent, typeof(RectTransform));
		go.SetActive(false);
		return go;
	}

	static Text Label(string name, Transform parent)
	{
		return Obj(name, parent, typeof(RectTransform)).AddComponent<Text>();
	}

	/// <summary>A button of that name with a Text child, calling action when pressed.</summary>
	static Text Button(string name, Transform parent, UnityAction action)
	{
		GameObject go = Obj(name, parent, typeof(RectTransform));
		go.AddComponent<Button>().onClick.AddListener(action);
		return Label(name + "Label", go.transform);
	}

	static Slider Slider(string name, Transform parent)
	{
		return Obj(name, parent, typeof(RectTransform)).AddComponent<Slider>();
	}

	static void Esc(GameObject panel, UIPanelsEnum to) { Add<EscMenuSwitch>(panel).switchTo = to; }

	static AudioClip Clip(string name) { return new AudioClip { name = name }; }

	static Renderer Renderer(GameObject go) { return Add<Renderer>(go); }

	/// <summary>
	/// Only x and y vary; the depth is always 4.
	/// </summary>
	static BoxCollider Trigger(GameObject go, float x, float y)
	{
		BoxCollider box = Add<BoxCollider>(go);
		box.isTrigger = true;
		box.size = new Vector3(x, y, 4f);
		return box;
	}

	/// <summary>
	/// Builds an effect prefab whose only component is an AutoDestruct with the given timer.
	/// </summary>
	static Transform Effect(string name, float seconds)
	{
		GameObject go = Prefab(name);
		Add<AutoDestruct>(go).selfDestructTimer = seconds;
		return go.transform;
	}

	/// <summary>
	/// The description key is the name plus "_DESC", e.g. "_Body2" gives "_Body2_DESC".
	/// </summary>
	static UpgradeData.UpgradeLevel Level(string name, int cost, bool unlocked)
	{
		return new UpgradeData.UpgradeLevel { name = name, description = name + "_DESC", cost = cost, unlocked = unlocked, preview = blank, image = blank };
	}

	// ---- StartMenu ----
	static void BuildStartMenu()
	{
		GameObject daemonObject = Obj("Daemon", null);
		Daemon daemon = Add<Daemon>(daemonObject);
		daemon.language = "en-us";
		// Unlock requirements rise 0, 500, 1500. Chances a level does not list are left unset;
		// level 1 sets none for gunFish, shieldFish or shootingmine.
		daemon.levels = new LevelData[]
		{
			new LevelData { name = "_Level1", unlockRequirement = 0, preview = blank, lilFishChance = 0.02f, midFishChance = 0.01f, bigFishChance = 0.005f, zigFishChance = 0.004f, anchorChance = 0.002f, mineChance = 0.003f, upwellingChance = 0.002f },
			new LevelData { name = "_Level2", unlockRequirement = 500, preview = blank, lilFishChance = 0.02f, midFishChance = 0.01f, bigFishChance = 0.006f, zigFishChance = 0.005f, gunFishChance = 0.003f, shieldFishChance = 0.003f, anchorChance = 0.003f, mineChance = 0.004f, upwellingChance = 0.002f, shootingmineChance = 0.001f },
			new LevelData { name = "_Level3", unlockRequirement = 1500, preview = blank, lilFishChance = 0.02f, midFishChance = 0.012f, bigFishChance = 0.008f, zigFishChance = 0.006f, gunFishChance = 0.005f, shieldFishChance = 0.005f, anchorChance = 0.004f, mineChance = 0.005f, upwellingChance = 0.003f, shootingmineChance = 0.002f },
		};
		List<UpgradeData.UpgradeLevel> horns = new List<UpgradeData.UpgradeLevel>();
		// There is one horn level per HornType name, in the enum's declared order. The cost is 200
		// times its position and only the first is unlocked: the first costs 0, the third 400.
		foreach (string horn in Enum.GetNames(typeof(HornType)))
		{
			horns.Add(Level("_" + horn, horns.Count * 200, horns.Count == 0));
		}
		// The order Horns, Pets, Body matches the names array in BuildUpgrades, where each group
		// is addressed by index. Only Body is incremental; "_Points Pet" keeps its space.
		daemon.upgrades = new UpgradeData[]
		{
			new UpgradeData { name = "Horns", incremental = false, levelsInformation = horns.ToArray() },
			new UpgradeData { name = "Pets", incremental = false, levelsInformation = new UpgradeData.UpgradeLevel[]
			{
				Level("_NoPet", 0, true), Level("_WreckingBall", 300, false), Level("_Shield", 300, false), Level("_GunPet", 500, false), Level("_Points Pet", 500, false),
			} },
			new UpgradeData { name = "Body", incremental = true, levelsInformation = new UpgradeData.UpgradeLevel[]
			{
				Level("_Body0", 100, false), Level("_Body1", 250, false), Level("_Body2", 500, false), Level("_Body3", 1000, false),
			} },
		};
		daemon.preloader = Add<PrefabPreloader>(daemonObject);
		Achievements achievements = Add<Achievements>(daemonObject);
		string[] names = { "pacifist", "20k", "50k", "highRoller", "setForLife", "marathon", "wreckingCrew", "takeItForMe", "gunsBlazing", "slaughter" };
		// Each level gets one achievement and one leaderboard, so three levels give level0 to
		// level2, with IDs such as "achievement_level1" and "leaderboard_level1".
		for (int i = 0; i < daemon.levels.Length; i++)
		{
			achievements.achievements.Add(new Achievements.AchievementData { name = "level" + i, gooPlayID = "achievement_level" + i });
			achievements.leaderBoards.Add(new Achievements.LeaderboardData { name = "level" + i, gooPlayID = "leaderboard_level" + i });
		}
		// Each named achievement gets the ID "achievement_" plus its name, e.g. "achievement_20k".
		foreach (string name in names)
		{
			achievements.achievements.Add(new Achievements.AchievementData { name = name, gooPlayID = "achievement_" + name });
		}

		SoundManager sound = Add<SoundManager>(Obj("SoundManager", null));
		sound.ButtonClickSound = Clip("click");
		sound.GPGSignSound = Clip("sign in");
		sound.leftRightButtonClickSound = Clip("left right");

		// A plain object with a RectTransform holds every panel below as a child.
		Transform canvas = new GameObject("Canvas", typeof(RectTransform)).transform;
		PanelHandlerUI panels = Add<PanelHandlerUI>(canvas.gameObject);
		panels.defaultPanel = UIPanelsEnum.MainMenu;

		// The chained assignment stores the panel both in the handler's field and in the local
		// variable used to build its children.
		GameObject main = panels.mainMenuPanel = Panel("MainMenuPanel", canvas);
		MainMenuUI menu = Add<MainMenuUI>(main);
		menu.playButtonTextUI = Button("Play", main.transform, menu.UIPlayButtonClick);
		menu.levelSelectButtonTextUI = Button("LevelSelect", main.transform, menu.UISelectLevelButtonClick);
		menu.upgradesButtonTextUI = Button("Upgrades", main.transform, menu.UIUpgradesButtonClick);
		menu.settingsButtonTextUI = Button("Settings", main.transform, menu.UISettingsButtonClick);
		// These three captions are not kept by MainMenuUI; only their callbacks are wired.
		Button("RateUs", main.transform, menu.UIRateUsButtonClick);
		Button("Page", main.transform, menu.UIFacebookButtonClick);
		Button("Site", main.transform, menu.UIQuaveToButtonClick);
		// Escape on the main menu switches to None, while every other panel's escape goes back to
		// its parent menu.
		Esc(main, UIPanelsEnum.None);

		BuildLevelSelect(panels, canvas);
		BuildUpgrades(panels, canvas);

		GameObject settingsPanel = panels.settingsPanel = Panel("SettingsPanel", canvas);
		SettingsUI settings = Add<SettingsUI>(settingsPanel);
		settings.settingsTitleTextUI = Label("SettingsTitle", settingsPanel.transform);
		settings.volumeTextUI = Label("VolumeLabel", settingsPanel.transform);
		settings.sensitivityTextUI = Label("SensitivityLabel", settingsPanel.transform);
		settings.volumeSlider = Slider("Volume", settingsPanel.transform);
		// Both slider listeners throw away the new value, because the handlers they call take no
		// argument.
		settings.volumeSlider.onValueChanged.AddListener(v => settings.UIVolumeOnValueChange());
		settings.joystickSensSlider = Slider("Sensitivity", settingsPanel.transform);
		settings.joystickSensSlider.onValueChanged.AddListener(v => settings.UIJoystickValueOnChange());
		settings.creditsButtonTextUI = Button("Credits", settingsPanel.transform, settings.UICreditsButtonOnClick);
		settings.tutorialTextUI = Button("Tutorial", settingsPanel.transform, settings.UITutorialButtonOnClick);
		settings.backButtonTextUI = Button("SettingsBack", settingsPanel.transform, settings.UIBackButtonOnClick);
		Esc(settingsPanel, UIPanelsEnum.MainMenu);

		GameObject creditsPanel = panels.creditsPanel = Panel("CreditsPanel", canvas);
		CreditsUI credits = Add<CreditsUI>(creditsPanel);
		credits.titleTextUI = Label("CreditsTitle", creditsPanel.transform);
		credits.creditsTextUI = Label("CreditsText", creditsPanel.transform);
		credits.backButtonTextUI = Button("CreditsBack", creditsPanel.transform, credits.UIBackOnClick);
		Esc(creditsPanel, UIPanelsEnum.Settings);

		GameObject tutorialPanel = panels.tutorialPanel = Panel("TutorialPanel", canvas);
		TutorialUI tutorial = Add<TutorialUI>(tutorialPanel);
		tutorial.petTextUI = Label("PetText", tutorialPanel.transform);
		tutorial.healthTextUI = Label("HealthText", tutorialPanel.transform);
		tutorial.weaponTextUI = Label("WeaponText", tutorialPanel.transform);
		tutorial.enemiesTextUI = Label("EnemiesText", tutorialPanel.transform);
		tutorial.moveTextUI = Label("MoveText", tutorialPanel.transform);
		tutorial.pointsTextUI = Label("PointsText", tutorialPanel.transform);
		tutorial.backButtonTextUI = Button("TutorialBack", tutorialPanel.transform, tutorial.BackUI);
		Esc(tutorialPanel, UIPanelsEnum.Settings);

		GameObject loadingPanel = panels.loadingPanel = Panel("LoadingPanel", canvas);
		Add<LoadingMenuUI>(loadingPanel).loadingTextUI = Label("LoadingText", loadingPanel.transform);

		// GPLoginMenuUI sits on the canvas rather than on a panel, because its texts lie in four
		// separate panels: login, failed, refused and auth.
		GPLoginMenuUI login = Add<GPLoginMenuUI>(canvas.gameObject);
		GameObject loginPanel = panels.gpLoginPanel = Panel("GPLoginPanel", canvas);
		login.signinTextUI = Label("SignInPrompt", loginPanel.transform);
		// The Sign-in caption is set here, and its Text is not stored in login.
		Button("SignIn", loginPanel.transform, login.UISignInButtonOnClick).text = "Sign in";
		// Skip calls the static Daemon.RefuseGPGSignIn directly, not a method on login.
		login.skipButtonTextUI = Button("Skip", loginPanel.transform, Daemon.RefuseGPGSignIn);
		GameObject failPanel = panels.gpFailPanel = Panel("GPFailedPanel", canvas);
		login.failedTextUI = Label("FailedText", failPanel.transform);
		GameObject refusedPanel = panels.gpRefusedPanel = Panel("GPRefusedPanel", canvas);
		login.refusedTextUI = Label("RefusedText", refusedPanel.transform);
		// Both OK buttons share one handler; the array holds the failed panel's button first, then
		// the refused panel's.
		login.okButtonTextUI = new Text[]
		{
			Button("FailedOk", failPanel.transform, login.UIOkButtonOnClick),
			Button("RefusedOk", refusedPanel.transform, login.UIOkButtonOnClick),
		};
		GameObject authPanel = panels.GPAuthPanel = Panel("GPAuthPanel", canvas);
		login.authTextUI = Label("AuthText", authPanel.transform);
	}

	static void BuildLevelSelect(PanelHandlerUI panels, Transform canvas)
	{
		GameObject panel = panels.levelSelectPanel = Panel("LevelSelectPanel", canvas);
		LevelSelectUI select = Add<LevelSelectUI>(panel);
		// The cast holds because Obj has just added a RectTransform to this object.
		select.scrollViewRectTrans = (RectTransform)Obj("LevelScrollView", panel.transform, typeof(RectTransform)).transform;
		select.scrollPanelbase = Obj("LevelScrollContent", select.scrollViewRectTrans, typeof(RectTransform));
		// LevelPreview is a prefab holding a LevelPVElem with an Image and a text label, and it is
		// handed to LevelSelectUI as levelPreviewTemplate.
		GameObject template = Engine.NewPrefab("LevelPreview", typeof(RectTransform));
		LevelPVElem element = Add<LevelPVElem>(template);
		element.previewImage = Add<Image>(template);
		element.textUI = Label("LevelText", template.transform);
		select.levelPreviewTemplate = template;
		select.titleTextUI = Label("LevelSelectTitle", panel.transform);
		// Button returns the label, so the Button component is read from the label's parent.
		select.playButton = Button("LevelPlay", panel.transform, select.PlaySelectedUI).transform.parent.GetComponent<Button>();
		select.backButtonTextUI = Button("LevelBack", panel.transform, select.BackUI);
		Button("LevelLeft", panel.transform, select.MoveLeftUI).text = "<";
		Button("LevelRight", panel.transform, select.MoveRightUI).text = ">";
		Esc(panel, UIPanelsEnum.MainMenu);
	}

	static void BuildUpgrades(PanelHandlerUI panels, Transform canvas)
	{
		GameObject panel = panels.upgradesPanel = Panel("UpgradesPanel", canvas);
		UpgradesUI shop = Add<UpgradesUI>(panel);
		shop.titleBar = Label("UpgradesTitle", panel.transform);
		shop.descriptionTextUI = Label("Description", panel.transform);
		shop.creditTextUI = Label("CreditsAvailable", panel.transform);
		GameObject item = Engine.NewPrefab("UpgradeItem", typeof(RectTransform));
		Add<UpgradePVElem>(item).image = Add<Image>(item);
		shop.upgradeItemTemplate = item;
		// These names must stay in the same order as the Daemon's upgrades, because each group and
		// its callbacks are tied together by index.
		string[] names = { "Horns", "Pets", "Body" };
		shop.upgrades = new UpgradeGroup[names.Length];
		for (int i = 0; i < names.Length; i++)
		{
			// Each lambda needs its own copy of the index; capturing i would give every callback
			// the loop's final value, 3.
			int index = i;
			UpgradeGroup group = shop.upgrades[i] = new UpgradeGroup();
			group.buyButtonTextUI = Button(names[i] + "Buy", panel.transform, () => shop.UIBuyButtonOnClick(index));
			group.buyButtonUI = group.buyButtonTextUI.transform.parent.GetComponent<Button>();
			group.Lock = Obj(names[i] + "Lock", panel.transform, typeof(RectTransform));
			group.scrollViewRT = (RectTransform)Obj(names[i] + "View", panel.transform, typeof(RectTransform)).transform;
			group.scrollPanelRT = (RectTransform)Obj(names[i] + "Content", group.scrollViewRT, typeof(RectTransform)).transform;
			group.avatarPreview = Add<DrawTexture>(Obj(names[i] + "Preview", panel.transform));
			// The previews are stacked 150 apart: y is 150 for Horns, 300 for Pets and 450 for
			// Body.
			group.avatarPreview.drawArea = new Rect(100f, 150f + 150f * i, 128f, 128f);
			Button(names[i] + "Next", panel.transform, () => shop.UIMoveRight(index)).text = ">";
			Button(names[i] + "Prev", panel.transform, () => shop.UIMoveLeft(index)).text = "<";
		}
		shop.applyButtonTextUI = Button("Apply", panel.transform, shop.UIApplyButtonOnClick);
		Add<UpgradePanelReset>(panel);
		Esc(panel, UIPanelsEnum.MainMenu);
	}

	// ---- LevelScene ----
	static void BuildLevelScene()
	{
		GameObject gameObject = Obj("Game", null);
		Game game = Add<Game>(gameObject);
		game.UISkin = new GUISkin { name = "UISkin" };
		game.music = new AudioClip[] { Clip("music") };
		game.musicSource = Add<AudioSource>(gameObject);
		// Only the music source loops; the background and counting sources keep their defaults.
		game.musicSource.loop = true;
		game.bgSoundSource = Add<AudioSource>(gameObject);
		game.countingSource = Add<AudioSource>(gameObject);
		game.countingLoop = Clip("counting");
		game.countingFinish = Clip("counting done");
		game.levelClearFX = Effect("LevelClear", 2f);
		game.levelClearPosition = new Vector3(5f, 0f, 0f);
		game.spawnPosition = Vector3.zero;
		// These chained assignments give every GUI texture field on Game the same blank texture.
		game.pauseButton = game.healthBarGraphic = game.shieldGraphic = blank;
		game.endgameScreenBackground = game.endgameSummaryFrame = game.endgameTitleFrame = blank;
		game.menuButton = game.menuButtonDown = game.continueButton = game.continueButtonDown = blank;
		game.upgradesButton = game.upgradesButtonDown = game.pauseMainButtonUp = game.pauseMainButtonDown = blank;
		game.pauseResumeButtonUp = game.pauseResumeButtonDown = game.pauseBoxBackground = game.pauseFrame = blank;
		game.scoreHousing = game.upgradeBoxBackground = game.upgradeBoxOkButton = game.upgradeBoxOkButtonDown = blank;

		Obj("Camera", null, typeof(GameCamera)).transform.position = new Vector3(5f, 0f, -10f);

		game.player = BuildShark();
		BuildSpawners(game);

		TileEmitter tiles = Add<TileEmitter>(Obj("Tiles", null));
		tiles.transform.position = new Vector3(50f, 0f, 10f);
		// There are three tile prefabs, each with a maxLevel of 2 and a lifetime of 30; only Tile0
		// is marked as the first card.
		tiles.tiles = new ThingMover[3];
		for (int i = 0; i < tiles.tiles.Length; i++)
		{
			ThingMover tile = tiles.tiles[i] = Add<ThingMover>(Prefab("Tile" + i));
			tile.maxLevel = 2;
			tile.firstCard = i == 0;
			tile.lifetime = 30f;
		}

		Transform hud = Obj("HUD", null).transform;
		// On each HUD object, TextMeshPro is added before its display script.
		Obj("Score", hud, typeof(TextMeshPro), typeof(ScoreDisplay));
		Obj("TargetScore", hud, typeof(TextMeshPro), typeof(TargetScoreDisplay));
		Obj("HighScore", hud, typeof(TextMeshPro), typeof(HighScoreDisplay));
		Obj("LevelName", hud, typeof(TextMeshPro), typeof(TextMeshPro_LevelNamer));
		HealthDisplay health = Add<HealthDisplay>(Obj("Health", hud));
		// Five health markers, each with a Renderer, sit under Health; the shield marker is a
		// separate child kept in health.shield.
		health.hps = new Transform[5];
		for (int i = 0; i < health.hps.Length; i++)
		{
			GameObject marker = Obj("HealthMarker" + i, health.transform);
			Renderer(marker);
			health.hps[i] = marker.transform;
		}
		GameObject shieldMarker = Obj("ShieldMarker", health.transform);
		Renderer(shieldMarker);
		health.shield = shieldMarker.transform;
	}

	static Character BuildShark()
	{
		GameObject shark = Obj("Shark", null);
		Character character = Add<Character>(shark);
		// The shark's Rigidbody is kinematic, and its trigger box is 3 by 1.5.
		Add<Rigidbody>(shark).isKinematic = true;
		Trigger(shark, 3f, 1.5f);
		Add<Joint>(shark);
		character.currentAnimation = Add<Animation>(shark);
		character.sharkRenderer = Renderer(shark);
		character.level0Shark = new Material { name = "shark0" };
		character.level1Shark = new Material { name = "shark1" };
		character.level2Shark = new Material { name = "shark2" };
		character.level3Shark = new Material { name = "shark3" };
		character.level4Shark = new Material { name = "shark4" };
		character.hornPosition = Obj("HornPosition", shark.transform).transform;
		// In local space, the horn sits 2 units ahead of the shark along x and the pilot fish sits
		// behind and below it.
		character.hornPosition.localPosition = new Vector3(2f, 0f, 0f);
		character.pilotFishPosition = Obj("PilotFishPosition", shark.transform).transform;
		character.pilotFishPosition.localPosition = new Vector3(-1f, -1.5f, 0f);
		character.hitWallFx = Effect("HitWall", 0.5f);
		character.deathFx = Effect("Death", 1f);
		character.playOnHeal = Clip("heal");

		// One bullet prefab is shared by the gun horn and the gun pet.
		Bullet playerBullet = BulletPrefab("PlayerBullet");
		character.katanaHorn = Horn(HornType.Katana, null);
		character.skewerHorn = Horn(HornType.Skewer, null);
		// Only the skewer horn gets an effect for killing a mine.
		character.skewerHorn.GetComponent<Horn>().justKilledMineWithSkewerFX = Effect("SkewerMineKill", 0.5f);
		character.superKatanaHorn = Horn(HornType.SuperKatana, null);
		character.sawHorn = Horn(HornType.Saw, null);
		character.explosiveHorn = Horn(HornType.Explosive, null);
		character.gunHorn = Horn(HornType.Gun, playerBullet);

		character.noneFish = Pet(PilotFishType.None, null);
		character.wreckingBallFish = Pet(PilotFishType.WreckingBall, null);
		character.shieldFish = Pet(PilotFishType.Shield, null);
		character.gunFish = Pet(PilotFishType.Gun, playerBullet);
		character.pointsFish = Pet(PilotFishType.Points, null);

		GameObject stick = Obj("Joystick", null);
		JoystickPositioner positioner = Add<JoystickPositioner>(stick);
		// Both noControlZone and the fire button rects end at x 1024 and y 768; the 150-square
		// fire rect starting at 874, 618 lies inside this 200-square zone starting at 824, 568.
		positioner.side = 200f;
		positioner.noControlZone = new Rect(824f, 568f, 200f, 200f);
		// The controller is looked up only after JoystickPositioner has been added to the same
		// object.
		character.controller = stick.GetComponent<Joystick>();
		return character;
	}

	static Transform Horn(HornType type, Bullet bullet)
	{
		// Prefab names come from the enum value, e.g. HornType.Saw gives "SawHorn". Gun settings
		// are filled in only when a bullet is given, which in BuildShark happens only for the Gun
		// horn.
		GameObject go = Prefab(type + "Horn");
		Horn horn = Add<Horn>(go);
		horn.type = type;
		Trigger(go, 1.5f, 0.5f);
		Renderer(go);
		Add<CopyRendererState>(go);
		if (bullet != null)
		{
			horn.bulletPrefab = bullet;
			horn.bulletSource = Obj("BulletSource", go.transform).transform;
			horn.fireButtonRect = new Rect(874f, 618f, 150f, 150f);
			horn.gunCooldownTime = 5f;
			horn.gunFireTime = 2f;
		}
		return go.transform;
	}

	static PilotFish Pet(PilotFishType type, Bullet bullet)
	{
		// Naming follows the same rule, e.g. "WreckingBallPet". Only the Gun pet receives a bullet
		// and the gun fields.
		GameObject go = Prefab(type + "Pet");
		PilotFish pet = Add<PilotFish>(go);
		pet.type = type;
		Add<Rigidbody>(go);
		Trigger(go, 1f, 1f);
		Add<Joint>(go);
		pet.shield = Obj("Shield", go.transform);
		pet.sprite = Renderer(go);
		if (bullet != null)
		{
			pet.bulletPrefab = bullet;
			pet.fireButtonRect = new Rect(874f, 618f, 150f, 150f);
			pet.gunCooldownTime = 5f;
			pet.gunFireTime = 2f;
		}
		return pet;
	}

	static Bullet BulletPrefab(string name)
	{
		GameObject go = Prefab(name);
		Bullet bullet = Add<Bullet>(go);
		Trigger(go, 0.5f, 0.5f);
		Renderer(go);
		return bullet;
	}

	static Transform Explosion(string name)
	{
		GameObject go = Prefab(name);
		go.layer = 13;
		// Each explosion gets a selfDestructTimer of 0.5 and a 3 by 3 trigger.
		Add<Explosion>(go).selfDestructTimer = 0.5f;
		Trigger(go, 3f, 3f);
		return go.transform;
	}

	static Transform Piece(string name, bool cuttable)
	{
		GameObject go = Prefab(name);
		Add<Rigidbody>(go);
		Renderer(go);
		Add<AutoDestruct>(go).selfDestructTimer = 2f;
		// A cuttable piece builds one non-cuttable "Bit" prefab as its gib, so the recursion stops
		// after one level: "LargeFishGib" yields "LargeFishGibBit".
		if (cuttable)
		{
			CuttableGib gib = Add<CuttableGib>(go);
			Trigger(go, 0.5f, 0.5f);
			gib.cutFx = Effect("CutFx", 0.3f);
			gib.gibGibs = new Transform[] { Piece(name + "Bit", false) };
		}
		return go.transform;
	}

	static Target Fish(string name, string fishType, int value, float speed)
	{
		GameObject go = Prefab(name);
		Target fish = Add<Target>(go);
		fish.fishType = fishType;
		fish.value = value;
		// Speed becomes movement along negative x: a speed of 4 gives (-4, 0, 0).
		fish.movement = new Vector3(-speed, 0f, 0f);
		fish.variance = new Vector3(2f, 0f, 0f);
		Add<Rigidbody>(go);
		Trigger(go, 1.5f, 1f);
		fish.sprite = Renderer(go);
		fish.explosion = Explosion(name + "Explosion");
		fish.smartbombExplosion = Effect("SmartBombHit", 0.5f);
		fish.sawFX = Effect("SawFx", 0.3f);
		fish.skewerFx = Effect("SkewerFx", 0.3f);
		fish.slicePieces = new Transform[] { Piece(name + "Head", false), Piece(name + "Tail", false) };
		// The two saw gibs are separate prefabs with the same name, and each builds its own Bit.
		fish.sawGibs = new Transform[] { Piece(name + "Gib", true), Piece(name + "Gib", true) };
		return fish;
	}

	static Mine Mine(string name, bool shooting, Bullet bullet)
	{
		GameObject go = Prefab(name);
		Mine mine = Add<Mine>(go);
		// Mines drift left with a vertical component of 1 and the Sin movement style. Shooting
		// mines also become shootable with 3 hp and get a bullet emitter.
		mine.movement = new Vector3(-4f, 1f, 0f);
		mine.verticalMovementStyle = MovementStyle.Sin;
		mine.explosion = Explosion(name + "Explosion");
		mine.smartbombExplosion = Effect("SmartBombHit", 0.5f);
		Add<Rigidbody>(go);
		Trigger(go, 1.5f, 1.5f);
		Renderer(go);
		if (shooting)
		{
			mine.shootable = true;
			mine.hp = 3;
			Emitter(go, bullet);
		}
		return mine;
	}

	static void Emitter(GameObject go, Bullet bullet)
	{
		BulletEmitter emitter = Add<BulletEmitter>(go);
		emitter.bulletPrefab = bullet;
		emitter.shotInterval = 2f;
		// The emitter has one muzzle, placed at the owner's origin, and fires every 2.
		emitter.bulletSources = new Transform[] { Obj("Muzzle", go.transform).transform };
		emitter.telegraph = Effect("Telegraph", 0.5f);
	}

	static void Spawner(string chanceFor, LevelObject spawnMe, float minY, float maxY)
	{
		// Each spawner is named after its prefab, e.g. "LargeFishSpawner", and places spawns at x
		// 38 within the given y range. Its chance key follows the LevelData field name without
		// "Chance", e.g. "bigFish" for bigFishChance.
		LevelObjectSpawner spawner = Add<LevelObjectSpawner>(Obj(spawnMe.name + "Spawner", null));
		spawner.spawnMe = spawnMe;
		spawner.readLevelChanceFor = chanceFor;
		spawner.mins = new Vector3(38f, minY, 0f);
		spawner.maxs = new Vector3(38f, maxY, 0f);
		spawner.resetChanceAndScalarOnSpawn = true;
		spawner.minTimeBetweenSpawns = 0.5f;
	}

	static void BuildSpawners(Game game)
	{
		Bullet enemyBullet = BulletPrefab("EnemyBullet");
		Target large = Fish("LargeFish", "large", 15, 4f);
		large.transform.localScale = new Vector3(2f, 2f, 1f);
		Target zigzag = Fish("ZigzagFish", "zigzag", 10, 6f);
		zigzag.verticalMovementStyle = MovementStyle.Sawtooth;
		// This replaces the movement Fish set with a vertical speed of 4 added to the sawtooth
		// style.
		zigzag.movement = new Vector3(-6f, 4f, 0f);
		Target gunfish = Fish("GunFish", "gunfish", 12, 4f);
		Emitter(gunfish.gameObject, enemyBullet);
		Target shielded = Fish("ShieldFish", "seahorse", 20, 4f);
		shielded.health = 2;
		// The shield fish takes two hits to kill and shows its shield through a child renderer.
		shielded.shield = Renderer(Obj("FishShield", shielded.transform));

		Anchor anchor = Add<Anchor>(Prefab("Anchor"));
		anchor.movement = new Vector3(-5f, 0f, 0f);
		anchor.cutUpFX = Effect("AnchorCut", 0.5f);
		anchor.smartbombExplosion = Effect("SmartBombHit", 0.5f);
		anchor.playOnHitPlayer = Clip("clang");
		Add<Rigidbody>(anchor.gameObject);
		// The anchor's trigger is tall, 1.5 by 6, and its spawner keeps it between y 6 and 8.
		Trigger(anchor.gameObject, 1.5f, 6f);
		Renderer(anchor.gameObject);

		NudgingBubbles bubbles = Add<NudgingBubbles>(Prefab("Upwelling"));
		bubbles.movement = new Vector3(-5f, 0f, 0f);
		// The upwelling applies a constant upward force through its trigger and has no Rigidbody;
		// it spawns only between y -6 and 0.
		bubbles.continuousForce = new Vector3(0f, 10f, 0f);
		Trigger(bubbles.gameObject, 4f, 8f);

		Spawner("bigFish", large, -8f, 8f);
		Spawner("midFish", Fish("MediumFish", "medium", 10, 5f), -9f, 9f);
		Spawner("lilFish", Fish("SmallFish", "small", 5, 6f), -9f, 9f);
		Spawner("zigFish", zigzag, -6f, 6f);
		Spawner("gunFish", gunfish, -8f, 8f);
		Spawner("shieldFish", shielded, -8f, 8f);
		Spawner("anchor", anchor, 6f, 8f);
		Spawner("mine", Mine("Mine", false, null), -8f, 8f);
		Spawner("upwelling", bubbles, -6f, 0f);
		Spawner("shootingmine", Mine("ShootingMine", true, enemyBullet), -8f, 8f);

		GameObject pickup = Prefab("HealthPickup");
		LevelObject health = Add<LevelObject>(pickup);
		health.movement = new Vector3(-5f, 0f, 0f);
		// Entering the trigger calls Heal on a Character, named by string; the pickup is destroyed
		// afterwards because destroyAfter is true.
		InvokeOnTriggerEnter heal = Add<InvokeOnTriggerEnter>(pickup);
		heal.targetClass = "Character";
		heal.action = "Heal";
		heal.isStatic = false;
		heal.destroyAfter = true;
		Trigger(pickup, 1f, 1f);
		// Unlike the level spawners, this one reads no level chance and sets none; it is handed to
		// Game as healthPowerupSpawner.
		LevelObjectSpawner healthSpawner = Add<LevelObjectSpawner>(Obj("HealthPickupSpawner", null));
		healthSpawner.spawnMe = health;
		healthSpawner.mins = new Vector3(38f, -8f, 0f);
		healthSpawner.maxs = new Vector3(38f, 8f, 0f);
		game.healthPowerupSpawner = healthSpawner;

		GameObject bombObject = Prefab("SmartBomb");
		SmartBomb bomb = Add<SmartBomb>(bombObject);
		bomb.movement = new Vector3(-5f, 0f, 0f);
		bomb.collider = Trigger(bombObject, 1.5f, 1.5f);
		bomb.explosionFX = Prefab("SmartBombExplosion").transform;
		bomb.gfx = new GameObject[] { Obj("BombGraphic", bombObject.transform) };
		LevelObjectSpawner bombSpawner = Add<LevelObjectSpawner>(Obj("SmartBombSpawner", null));
		bombSpawner.spawnMe = bomb;
		// The smart bomb spawner has its own chance of 0.0005 and an emitScalar of 0.0001, both
		// reset on each spawn, and it is not stored on Game.
		bombSpawner.chance = 0.0005f;
		bombSpawner.emitScalar = 0.0001f;
		bombSpawner.mins = new Vector3(38f, -8f, 0f);
		bombSpawner.maxs = new Vector3(38f, 8f, 0f);
		bombSpawner.resetChanceAndScalarOnSpawn = true;
	}
}
