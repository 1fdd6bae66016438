/*
 * Drives the start menu through its buttons and checks what each panel shows, what gets saved and
 * which scene loads next. Each test begins from Support.StartMenu, presses buttons by object name
 * through Go or Support.Press, and runs frames so the menu can react. It then asserts on visible
 * objects, texts, Daemon statics and the loaded scene name. Tests that check persistence call
 * Support.Restart, which saves PlayerPrefs, resets the statics and reloads the menu, so only saved
 * values carry over.
 */
using Prime31;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
	/// <summary>
	/// Presses the named button and then runs frames so panel switches and scene loads take effect;
	/// callers pass 1 or 0 to see the state before a later frame.
	/// </summary>
	static void Go(string button, int frames = 2)
	{
		Support.Press(button);
		Engine.Frames(frames);
	}

	[Fact]
	public void MainMenuShowsItsLabelsOpensEachPanelAndPrintsTheAddresses()
	{
		Support.StartMenu();
		Assert.Equal(new[] { "Play", "Level Select", "Upgrades", "Settings" }, new[] { Support.Text("PlayLabel"), Support.Text("LevelSelectLabel"), Support.Text("UpgradesLabel"), Support.Text("SettingsLabel") });
		Go("LevelSelect");
		Assert.True(Support.Showing("LevelSelectPanel"));
		Assert.False(Support.Showing("MainMenuPanel"));
		Go("LevelBack");
		Go("Upgrades");
		Assert.True(Support.Showing("UpgradesPanel"));
		Go("Apply");
		Go("Settings");
		Assert.True(Support.Showing("SettingsPanel"));
		Go("SettingsBack");
		Assert.True(Support.Showing("MainMenuPanel"));
		// Support.Output captures console text; splitting on the prefix gives one more piece than
		// there are matches, so three link buttons leave a count of 3.
		string printed = Support.Output(() => { Support.Press("RateUs"); Support.Press("Page"); Support.Press("Site"); });
		Assert.Equal(3, printed.Split("Open URL: https://").Length - 1);
	}

	[Fact]
	public void SkippingSignInLoadsTheLevelAndIsRemembered()
	{
		Support.StartMenu();
		Go("Play");
		// With no earlier choice saved, Play asks about signing in instead of loading the level.
		Assert.True(Support.Showing("GPLoginPanel"));
		Assert.Equal("Sign in to the games service to keep achievements and leaderboards?", Support.Text("SignInPrompt"));
		Go("Skip");
		Assert.True(Support.Showing("GPRefusedPanel"));
		Support.Press("RefusedOk");
		Engine.Frame();
		Assert.Equal("LevelScene", Application.loadedLevelName);
		// Skipping starts at the level Daemon.GetNextLevel picks.
		Assert.Equal(Daemon.GetNextLevel(), Daemon.currentLevel);
		Support.Restart();
		// After the restart the saved refusal lets Play load the level within one frame, and
		// nothing is sent to the games service.
		Go("Play", 1);
		Assert.Equal("LevelScene", Application.loadedLevelName);
		Assert.Empty(PlayGameServices.sent);
	}

	[Fact]
	public void SigningInLoadsTheLevelAndALaterStartSignsInSilently()
	{
		Support.StartMenu();
		Go("Play");
		Support.Press("SignIn");
		Assert.True(Support.Showing("GPAuthPanel"));
		// The auth panel appears while still on the menu; the level loads only on the next frame.
		Assert.Equal("StartMenu", Application.loadedLevelName);
		Engine.Frame();
		Assert.Equal("LevelScene", Application.loadedLevelName);
		Support.Restart();
		// The sign-in state survives the restart, so Play loads the level directly.
		Assert.True(Achievements.signedIn);
		Go("Play", 1);
		Assert.Equal("LevelScene", Application.loadedLevelName);
	}

	[Fact]
	public void AFailedSignInShowsTheFailedPanelAndItsOkLoadsTheLevel()
	{
		Support.StartMenu();
		// Makes the next sign-in attempt fail.
		PlayGameServices.failSignIn = true;
		Go("Play");
		Go("SignIn");
		Assert.True(Support.Showing("GPFailedPanel"));
		Assert.Equal("OK", Support.Text("FailedOkLabel"));
		Go("FailedOk", 1);
		Assert.Equal("LevelScene", Application.loadedLevelName);
	}

	[Fact]
	public void LevelSelectShowsEachLevelAndPlaysOnlyUnlockedOnes()
	{
		// Saved before the menu loads, so the first preview reads a best score of 700.
		Support.StartMenu(() => PlayerPrefs.SetInt("_Level1_best", 700));
		Go("LevelSelect");
		Text[] previews = Engine.FindActive("LevelScrollContent").GetComponentsInChildren<Text>();
		// The third level stays locked because the second level's 0 is below the 1500 it needs,
		// and its tile is drawn grey.
		Assert.Equal(new[] { "Shallows\nHigh score: 700", "Kelp Forest\nHigh score: 0", "The Deep\n1500 points needed on\nKelp Forest to unlock" }, System.Array.ConvertAll(previews, t => t.text));
		Assert.Equal(new Color(0.3f, 0.3f, 0.3f, 1f), previews[2].transform.parent.GetComponent<Image>().color);
		// Selecting the locked level turns its play button into a disabled Locked label; one step
		// back reaches level 1, which is then played.
		Go("LevelLeft");
		Assert.Equal("Play", Support.Text("LevelPlayLabel"));
		Go("LevelRight");
		Go("LevelRight");
		Go("LevelRight");
		Assert.Equal("Locked", Support.Text("LevelPlayLabel"));
		Assert.False(Engine.FindActive("LevelPlay").GetComponent<Button>().interactable);
		Go("LevelLeft");
		// Zero frames, so the loading panel is seen before the next frame loads the scene.
		Go("LevelPlay", 0);
		Assert.True(Support.Showing("LoadingPanel"));
		Engine.Frame();
		Assert.Equal("LevelScene", Application.loadedLevelName);
		Assert.Equal(1, Daemon.currentLevel);
	}

	[Fact]
	public void TheShopSellsAppliesAndKeepsPurchasesAcrossARestart()
	{
		Support.StartMenu();
		// Set before the shop opens so its header reads 700.
		Daemon.credits = 700;
		Go("Upgrades", 3);
		Assert.Equal("Credits: 700", Support.Text("CreditsAvailable"));
		// Prices traced: horns 200 takes 700 to 500, body 100 takes it to 400, the pet 300 leaves
		// 100.
		Go("HornsNext");
		Assert.Equal("Skewer\nCost\n200cr\nKeeps the fish it kills; with enough of them, it breaks mines.", Support.Text("Description"));
		Go("HornsBuy");
		Assert.Equal(500, Daemon.credits);
		Assert.Equal("Purchased", Support.Text("HornsBuyLabel"));
		Go("BodyNext");
		// At body level 0 the next body item shows a lock instead of a buy button.
		Assert.False(Support.Showing("BodyBuy"));
		Assert.True(Support.Showing("BodyLock"));
		Go("BodyPrev");
		Go("BodyBuy");
		Assert.Equal(1, Daemon.instance.upgrades[2].level);
		Go("PetsNext");
		Go("PetsBuy");
		Assert.Equal(100, Daemon.credits);
		Go("PetsNext");
		Assert.False(Support.Showing("PetsBuy"));
		Go("PetsPrev");
		// Apply equips the chosen horn and pet and returns to the main menu; after the restart,
		// credits, choices and upgrade levels all match.
		Go("Apply");
		Assert.True(Support.Showing("MainMenuPanel"));
		Assert.Equal(HornType.Skewer, Character.hornType);
		Assert.Equal(PilotFishType.WreckingBall, Daemon.instance.selectedPetFish);
		Support.Restart();
		Assert.Equal(100, Daemon.credits);
		Assert.Equal(HornType.Skewer, Character.hornType);
		Assert.Equal(PilotFishType.WreckingBall, Daemon.instance.selectedPetFish);
		// The horn purchase is stored as level 0b11, the same value the direct Purchase(1) test
		// expects.
		Assert.Equal(0b11, Daemon.instance.upgrades[0].level);
		Assert.Equal(1, Daemon.instance.upgrades[2].level);
	}

	[Fact]
	public void SettingsChangeTheValuesKeepThemAndOpenCreditsAndTutorial()
	{
		Support.StartMenu();
		Go("Settings");
		Slider volume = Engine.FindActive("Volume").GetComponent<Slider>();
		Slider sensitivity = Engine.FindActive("Sensitivity").GetComponent<Slider>();
		Assert.Equal(1f, volume.value);
		Assert.Equal(0.5f, sensitivity.value);
		// Moving the sliders writes straight into Daemon, with no confirm button.
		volume.value = 0.25f;
		sensitivity.value = 0.9f;
		Assert.Equal(0.25f, Daemon.volume);
		Assert.Equal(0.9f, Daemon.sensitivity);
		Go("Credits");
		Assert.StartsWith("CREDITS", Support.Text("CreditsText"));
		Go("CreditsBack");
		Go("Tutorial");
		Assert.Equal("Touch and drag anywhere to swim.", Support.Text("MoveText"));
		Go("TutorialBack");
		Assert.True(Support.Showing("SettingsPanel"));
		Support.Restart();
		Assert.Equal(0.25f, Daemon.volume);
		Assert.Equal(0.75f, Daemon.sensitivity);
		// The saved volume is also applied to the audio listener on start.
		Assert.Equal(0.25f, AudioListener.volume);
	}

	[Fact]
	public void EscapeGoesBackFromAPanelAndQuitsFromTheMainMenu()
	{
		Support.StartMenu();
		Go("Settings");
		Go("Credits");
		// Escape steps back one panel each time, and only on the main menu does it request a quit.
		Engine.PressKey(KeyCode.Escape);
		Engine.Frames(2);
		Assert.True(Support.Showing("SettingsPanel"));
		Engine.PressKey(KeyCode.Escape);
		Engine.Frames(2);
		Assert.True(Support.Showing("MainMenuPanel"));
		Assert.False(Engine.quitRequested);
		Engine.PressKey(KeyCode.Escape);
		Engine.Frame();
		Assert.True(Engine.quitRequested);
	}

	[Fact]
	public void TheEndScreenReturnsToTheShopOrToTheCredits()
	{
		Support.StartMenu();
		Daemon.currentLevel = 0;
		Application.LoadLevel("LevelScene");
		Engine.Frames(3);
		// Killing the player and running 80 frames brings up the end screen, whose buttons are
		// OnGUI controls found by caption.
		Game.instance.player.Die();
		Engine.Frames(80);
		Support.Click("Upgrades");
		Engine.Frames(2);
		Assert.Equal("StartMenu", Application.loadedLevelName);
		Assert.True(Support.Showing("UpgradesPanel"));
		// Level 2 with a body upgrade and a 25000 kill score gives an end screen that offers
		// Credits.
		Daemon.currentLevel = 2;
		Daemon.instance.upgrades[2].level = 1;
		Application.LoadLevel("LevelScene");
		Engine.Frames(3);
		Game.instance.killScore = 25000;
		Game.instance.player.Die();
		Engine.Frames(80);
		Support.Click("Credits");
		Engine.Frames(2);
		Assert.True(Support.Showing("CreditsPanel"));
	}

	[Fact]
	public void NextLevelIsTheLastOfTheUnbrokenRunOfUnlockedLevels()
	{
		Support.StartMenu();
		LevelData[] levels = Daemon.instance.levels;
		levels[1].unlocked = true;
		// Level 1 is unlocked but level 0 has no score, so the answer stays 0; a score of 10 moves
		// it to 1, and once level 1 is locked again, an unlocked level 2 does not count.
		Assert.Equal(0, Daemon.GetNextLevel());
		levels[0].highScore = 10;
		Assert.Equal(1, Daemon.GetNextLevel());
		levels[1].unlocked = false;
		levels[2].unlocked = true;
		Assert.Equal(0, Daemon.GetNextLevel());
	}

	[Fact]
	public void CheapestUpgradeIgnoresFreeLevels()
	{
		Support.StartMenu();
		// 100 is the cheapest priced level at start; once every cost is zero, int.MaxValue is
		// returned, meaning no paid level is left.
		Assert.Equal(100, Daemon.GetCheapestUpgradePrice());
		foreach (UpgradeData upgrade in Daemon.instance.upgrades)
		{
			foreach (UpgradeData.UpgradeLevel level in upgrade.levelsInformation) level.cost = 0;
		}
		Assert.Equal(int.MaxValue, Daemon.GetCheapestUpgradePrice());
	}

	[Fact]
	public void PurchasesChargeOnceAndRefuseTheWrongKind()
	{
		Support.StartMenu();
		UpgradeData horns = Daemon.instance.upgrades[0], body = Daemon.instance.upgrades[2];
		// With 300 credits the body costs 100 (300 to 200) and horn kind 1 costs 200 (200 to 0); a
		// second buy of either is refused and charges nothing.
		Daemon.credits = 300;
		Assert.True(body.Purchase());
		Assert.False(body.Purchase());
		Assert.Equal(1, body.level);
		Assert.Equal(200, Daemon.credits);
		Assert.True(horns.Purchase(1));
		Assert.False(horns.Purchase(1));
		Assert.Equal(0, Daemon.credits);
		Assert.Equal(0b11, horns.level);
		// Buying horns with no kind and body with a kind both fail, and the test expects exactly
		// two errors logged across these calls.
		Assert.False(horns.Purchase());
		Assert.False(body.Purchase(0));
		Assert.Equal(2, Debug.errorCount);
		Daemon.credits = 5000;
		// At body level 4 a purchase fails even with 5000 credits, and nothing is charged.
		body.level = 4;
		Assert.False(body.Purchase());
		Assert.Equal(5000, Daemon.credits);
	}

	[Fact]
	public void CreditsTakenPastOverflowBecomeTheMaximum()
	{
		Support.StartMenu();
		Daemon.credits = int.MaxValue;
		// Adding past int.MaxValue clamps at the maximum instead of wrapping; negative values are
		// kept and written to PlayerPrefs under crdts.
		Daemon.credits += 10;
		Assert.Equal(int.MaxValue, Daemon.credits);
		Daemon.credits = -5;
		Assert.Equal(-5, Daemon.credits);
		Assert.Equal(-5, PlayerPrefs.GetInt("crdts"));
	}
}
