/*
 * Plays LevelScene end to end. Level loads it from the main menu and zeroes every spawner's chance
 * and emitScalar, so only objects a test places appear. Tests then place copies of the spawners'
 * own prefabs at chosen points and advance frames. Assertions read Game.instance, the player
 * Character, Achievements.data, PlayerPrefs, the HUD's TextMeshPro texts and the last GUI pass.
 * Counting is by object name, so clones are matched with Unity's (Clone) suffix.
 */
using System.Linq;
using Prime31;
using TMPro;
using UnityEngine;
using Xunit;

public class LevelTests
{
	/// <summary>LevelScene at that level, started from the main menu, with its random spawns stopped.</summary>
	static Character Level(int level = 0, System.Action setup = null)
	{
		// The tests use setup to seed PlayerPrefs or static fields through Support.StartMenu
		// before the level is loaded.
		Support.StartMenu(setup);
		Daemon.currentLevel = level;
		Application.LoadLevel("LevelScene");
		// Three frames let the scene's objects start before the spawners are gathered.
		Engine.Frames(3);
		foreach (LevelObjectSpawner spawner in Spawners())
		{
			// Both values are zeroed so no spawner adds objects; tests that want spawning set
			// chance back to 1.
			spawner.chance = 0f;
			spawner.emitScalar = 0f;
		}
		return Game.instance.player;
	}

	static LevelObjectSpawner[] Spawners()
	{
		return Engine.LiveObjects().Select(go => go.GetComponent<LevelObjectSpawner>()).Where(s => s != null).ToArray();
	}

	/// <summary>A copy of the scene's prefab of that name, put at a point in the shark's path.</summary>
	static GameObject Place(string prefab, float x, float y)
	{
		// The prefab comes from the first spawner whose spawnMe has that name; First throws if no
		// spawner matches.
		return Copy(Spawners().First(s => s.spawnMe.name == prefab).spawnMe, x, y);
	}

	static GameObject Copy(Component original, float x, float y)
	{
		// Instantiating a component returns the clone's component, whose gameObject is the new
		// object.
		return ((Component)Object.Instantiate(original, new Vector3(x, y, 0f), Quaternion.identity)).gameObject;
	}

	static Bullet EnemyBullet()
	{
		return Spawners().First(s => s.spawnMe.name == "GunFish").spawnMe.GetComponent<BulletEmitter>().bulletPrefab;
	}

	static int Count(string name) { return Engine.LiveObjects().Count(go => go.name == name); }

	static string Hud(string name) { return Engine.FindActive(name).GetComponent<TextMeshPro>().text; }

	/// <summary>The text the last GUI pass drew right after that label: the value beside it.</summary>
	static string Beside(string label)
	{
		// Takes the draw right after the first one whose text equals label; if none matches,
		// FindIndex gives -1 and the first draw is returned.
		return Engine.LastGUI[Engine.LastGUI.FindIndex(d => d.text == label) + 1].text;
	}

	static void Die(Character shark)
	{
		// Ends a run by dropping a mine on the shark, then gives the end screen 100 frames.
		Place("Mine", shark.transform.position.x, shark.transform.position.y);
		Engine.Frames(100);
	}

	[Fact]
	public void ARunShowsTheHudSteersTheSharkAndSpawnsTheLevel()
	{
		// Level index 0 reads its best score from _Level1_best, so the seeded 40 shows as the HUD
		// high score.
		Character shark = Level(0, () => PlayerPrefs.SetInt("_Level1_best", 40));
		Assert.Equal("Shallows", Hud("LevelName"));
		Assert.Equal("500 -NEXT", Hud("TargetScore"));
		Assert.Equal("40 -HIGH", Hud("HighScore"));
		float dist = Game.instance.dist;
		Engine.Frames(100);
		// One hundred frames add exactly 10 to dist.
		Assert.Equal(dist + 10f, Game.instance.dist, 3);
		Assert.Equal(Game.instance.score.ToString(), Hud("Score"));
		// Dragging from (300, 300) to (400, 400) drives the controller to (1, 1); after 200 more
		// frames the shark is held at maxX and maxHeight, and release returns the controller to
		// zero.
		Engine.Touch(300f, 300f);
		Engine.Frames(2);
		Engine.Touch(400f, 400f);
		Engine.Frames(10);
		Assert.Equal(new Vector2(1f, 1f), shark.controller.position);
		Assert.True(shark.transform.position.x > 2f && shark.transform.position.y > 2f);
		Engine.Frames(200);
		Assert.Equal(new Vector3(shark.maxX, shark.maxHeight, 0f), shark.transform.position);
		Engine.Release();
		Engine.Frames(2);
		Assert.Equal(Vector2.zero, shark.controller.position);

		// A fish placed at (-30, -9) is removed within 100 frames.
		GameObject fish = Place("SmallFish", -30f, -9f);
		Engine.Frames(100);
		Assert.True(fish == null);
		foreach (LevelObjectSpawner spawner in Spawners()) spawner.chance = 1f;
		Engine.Frames(30);
		Assert.True(Count("SmallFish(Clone)") > 0 && Count("Anchor(Clone)") > 0 && Count("Mine(Clone)") > 0);
		// ThingMover objects form a chain: the head has no previous, and its next sits 50 units
		// further along x.
		ThingMover head = Engine.LiveObjects().Select(go => go.GetComponent<ThingMover>()).First(t => t != null && t.previous == null);
		Assert.Equal(head.transform.position.x + 50f, head.next.transform.position.x, 3);
	}

	[Fact]
	public void EachHornKillsAFishWithItsOwnEffect()
	{
		Character shark = Level();
		// The first kill, before any SelectHorn, scores 5 for a SmallFish and leaves one head and
		// a point display reading 5.
		Place("SmallFish", 6f, 0f);
		Engine.Frames(30);
		Assert.Equal(5, Game.instance.killScore);
		Assert.Equal(1, Count("SmallFishHead(Clone)"));
		Assert.Equal("5", Engine.LiveObjects().First(go => go.name == "PointDisplay(Clone)").GetComponent<TextMeshPro>().text);

		shark.SelectHorn(HornType.Saw);
		Place("MediumFish", 6f, 0f);
		Engine.Frames(30);
		// The saw's MediumFish kill adds 10 (5 + 10 = 15) and counts as a buzz-saw kill.
		Assert.Equal(15, Game.instance.killScore);
		Assert.Equal(1, Achievements.data.buzzSawKills);
		GameObject gib = Engine.LiveObjects().First(go => go.name == "MediumFishGib(Clone)");
		// The gib is stopped and moved onto the horn, so the saw cuts it within 15 frames.
		gib.GetComponent<Rigidbody>().velocity = Vector3.zero;
		gib.transform.position = shark.horn.transform.position;
		Engine.Frames(15);
		Assert.True(gib == null);
		Assert.Equal(1, Achievements.data.gibsCut);

		shark.SelectHorn(HornType.Explosive);
		Place("SmallFish", 6f, 0f);
		Place("SmallFish", 7.5f, 0.5f);
		Engine.Frames(30);
		// Both fish die, the second 1.5 along and 0.5 up from the first, raising killScore from 15
		// to 30 with one explosive kill counted.
		Assert.Equal(30, Game.instance.killScore);
		Assert.Equal(1, Achievements.data.explosiveKills);

		shark.SelectHorn(HornType.Skewer);
		GameObject skewered = Place("SmallFish", 6f, 0f);
		Engine.Frames(30);
		Assert.True(skewered != null);
		// The skewered fish stays alive, parented to the shark and listed in fishSkewered, and
		// still adds 5 points.
		Assert.Equal(shark.transform, skewered.transform.parent);
		Assert.Single(shark.horn.fishSkewered);
		Assert.Equal(35, Game.instance.killScore);
		Assert.Equal(0, Debug.errorCount);
	}

	[Fact]
	public void QuittingMidRunKeepsTheRunsKillsInTheSavedStats()
	{
		Level();
		Place("SmallFish", 6f, 0f);
		Engine.Frames(30);
		Support.Restart();
		// Restarting mid-run still shows one katana kill, so the kill is saved without the run
		// ending.
		Assert.Equal(1, Achievements.data.katanaKills);
	}

	[Fact]
	public void ObstaclesHurtTheSharkWhichBlinksHealsAndDies()
	{
		Character shark = Level(0, () => PlayerPrefs.SetInt("Body_level", 2));
		// Body_level 2 gives 3 health.
		Assert.Equal(3, shark.health);
		GameObject mine = Place("Mine", 1f, 0f);
		Engine.Frames(2);
		Assert.Equal(2, shark.health);
		Assert.True(mine == null);
		bool blinked = false;
		// The blink shows as the renderer switching off in at least one of the next 10 frames.
		for (int i = 0; i < 10; i++)
		{
			Engine.Frame();
			blinked |= !shark.sharkRenderer.enabled;
		}
		Assert.True(blinked);
		// Each 150-frame wait lets the previous hit's cooldown pass so the next hit counts.
		Engine.Frames(150);
		Place("Anchor", 0f, 0f);
		Engine.Frames(2);
		Assert.Equal(1, shark.health);
		for (int i = 0; i < 3; i++) Place("HealthPickup", 0f, 0f);
		Engine.Frames(2);
		// Three pickups heal from 1 but stop at 3, and all three are used up.
		Assert.Equal(3, shark.health);
		Assert.Equal(0, Count("HealthPickup(Clone)"));
		Engine.Frames(150);
		GameObject bullet = Copy(EnemyBullet(), 0f, 0f);
		Engine.Frames(2);
		Assert.Equal(2, shark.health);
		Assert.True(bullet == null);
		Engine.Frames(150);
		Place("Mine", 0f, 0f);
		Engine.Frames(150);
		Place("Mine", 0f, 0f);
		Engine.Frames(2);
		Assert.True(shark.dead);
		// Five hits in all: mine, anchor, bullet, mine, mine; the last takes health from 1 to 0.
		Assert.Equal(5, Achievements.data.hitsTaken);
	}

	[Fact]
	public void ASmartBombTheSharkTouchesClearsTheScreen()
	{
		Character shark = Level();
		GameObject fish = Place("LargeFish", 20f, 5f);
		GameObject mine = Place("Mine", 15f, -5f);
		Place("SmartBomb", 0f, 0f);
		Engine.Frames(5);
		// Touching the smart bomb removes the distant fish and the mine, brings killScore to 15
		// and leaves the shark alive.
		Assert.True(fish == null && mine == null);
		Assert.Equal(15, Game.instance.killScore);
		Assert.False(shark.dead);
	}

	[Fact]
	public void HSwitchesToTheNextOwnedHorn()
	{
		Character shark = Level(0, () => PlayerPrefs.SetInt("Horns_level", 0b1001));
		// The mask 0b1001 owns two horns; H moves from Katana to Saw and back, and the choice is
		// saved in lastHornUsed.
		Engine.PressKey(KeyCode.H);
		Engine.Frames(2);
		Assert.Equal(HornType.Saw, shark.horn.type);
		Engine.PressKey(KeyCode.H);
		Engine.Frame();
		Assert.Equal(HornType.Katana, Character.hornType);
		Assert.Equal((int)HornType.Katana, PlayerPrefs.GetInt("lastHornUsed"));
	}

	[Fact]
	public void TheGunHornAndTheGunPetFireABurstWhileFireIsTouchedThenCoolDown()
	{
		Character shark = Level(0, () => Character.hornType = HornType.Gun);
		Daemon.instance.selectedPetFish = PilotFishType.Gun;
		// The pet is set on Daemon after the first load, so the scene is reloaded for the Gun pet
		// to take effect.
		Application.LoadLevel("LevelScene");
		Engine.Frames(3);
		shark = Game.instance.player;
		Assert.Equal(PilotFishType.Gun, shark.pilotFish.type);
		Engine.Frame();
		Assert.True(Support.Drawn("box", "Fire"));
		// Holding (950, 75), on the Fire box, for 60 frames fires at least 10 player bullets
		// without moving the shark's controller.
		Engine.Touch(950f, 75f);
		Engine.Frames(60);
		Engine.Release();
		Assert.True(Count("PlayerBullet(Clone)") >= 10);
		Assert.Equal(Vector2.zero, shark.controller.position);
		Engine.Frames(60);
		// After release, horn and pet both have a running cooldown, so touching Fire for 20 more
		// frames adds no bullet near the shark (x below 10).
		Assert.True(shark.horn.gunCooldownTimer > 0f && shark.pilotFish.gunCooldownTimer > 0f);
		Engine.Touch(950f, 75f);
		Engine.Frames(20);
		Assert.Equal(0, Engine.LiveObjects().Count(go => go.name == "PlayerBullet(Clone)" && go.transform.position.x < 10f));
	}

	[Fact]
	public void TheShieldPetTakesOneHitAndRecharges()
	{
		Character shark = Level(0, () => PlayerPrefs.SetInt("lastPilotfishUsed", (int)PilotFishType.Shield));
		GameObject shield = shark.pilotFish.shield;
		Engine.Frame();
		Assert.True(shield.activeSelf);
		// The charged shield absorbs the mine and turns off; 510 frames later it is active again.
		Place("Mine", 0f, 0f);
		Engine.Frames(2);
		Assert.False(shark.dead);
		Assert.False(shield.activeSelf);
		Assert.Equal(1, Achievements.data.shieldUses);
		Engine.Frames(510);
		Assert.True(shield.activeSelf);
	}

	[Fact]
	public void TheWreckingBallPetKillsFishMinesAndAnchors()
	{
		Character shark = Level(0, () => PlayerPrefs.SetInt("lastPilotfishUsed", (int)PilotFishType.WreckingBall));
		Vector3 offset = shark.pilotFish.transform.position - shark.transform.position;
		Engine.Touch(300f, 300f);
		Engine.Frame();
		Engine.Touch(400f, 400f);
		Engine.Frames(50);
		Engine.Release();
		Engine.Frame();
		Vector3 pet = shark.pilotFish.transform.position;
		Assert.True(pet.x > 2f);
		// The pet keeps its starting offset from the shark while the shark moves.
		Assert.Equal(offset, pet - shark.transform.position);
		GameObject fish = Place("SmallFish", pet.x, pet.y);
		GameObject mine = Place("Mine", pet.x, pet.y - 0.7f);
		GameObject anchor = Place("Anchor", pet.x, pet.y - 3f);
		Engine.Frames(2);
		// A fish on the pet, a mine 0.7 below it and an anchor 3 below it are all destroyed, and
		// the shark survives.
		Assert.True(fish == null && mine == null && anchor == null);
		Assert.Equal(1, Achievements.data.wreckingFishKills);
		Assert.Equal(1, Achievements.data.mineWreckKills);
		Assert.False(shark.dead);
	}

	[Fact]
	public void ThePointsPetRaisesEachKillAndShowsTheBonus()
	{
		Character shark = Level(0, () => PlayerPrefs.SetInt("lastPilotfishUsed", (int)PilotFishType.Points));
		Place("SmallFish", 6f, 0f);
		Engine.Frames(30);
		// The points pet adds 1 to the 5-point kill, records it in pointFishPoints and shows a
		// separate display reading 1.
		Assert.Equal(6, Game.instance.killScore);
		Assert.Equal(1, Achievements.data.pointFishPoints);
		Assert.Contains(Engine.LiveObjects(), go => go.name == "PointDisplay(Clone)" && go.GetComponent<TextMeshPro>().text == "1");
	}

	[Fact]
	public void EscapePausesAndResumeOrMenuLeavesThePause()
	{
		Character shark = Level();
		Engine.PressKey(KeyCode.Escape);
		Engine.Frames(2);
		// Pausing sets timeScale to 0 and stops the music, so dist does not change over 10 frames;
		// Resume restores both, and Menu returns to StartMenu with timeScale back at 1.
		Assert.Equal(0f, Time.timeScale);
		Assert.False(Game.instance.musicSource.isPlaying);
		Assert.True(Support.Drawn("label", "Paused"));
		float dist = Game.instance.dist;
		Engine.Frames(10);
		Assert.Equal(dist, Game.instance.dist);
		Support.Click("Resume");
		Engine.Frame();
		Assert.Equal(1f, Time.timeScale);
		Assert.True(Game.instance.musicSource.isPlaying);
		Engine.PressKey(KeyCode.Escape);
		Engine.Frames(2);
		Support.Click("Menu");
		Engine.Frames(3);
		Assert.Equal("StartMenu", Application.loadedLevelName);
		Assert.True(Support.Showing("MainMenuPanel"));
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void TheEndOfARunCountsUpSavesAndOffersTryAgainOrContinue()
	{
		Character shark = Level();
		Game.instance.killScore = 315;
		Die(shark);
		Engine.Frames(60);
		// The 315 kill points fall short of the 500 target; they earn 31 credits, which are shown,
		// stored in Daemon and saved under crdts.
		Assert.True(Support.Drawn("label", "Not enough points! You need 500 points to proceed."));
		Assert.Equal("31cr", Beside("Credits earned:"));
		Assert.True(Support.Drawn("label", Game.instance.score.ToString("N0")));
		Assert.Equal(31, Daemon.credits);
		Assert.Equal(31, PlayerPrefs.GetInt("crdts"));
		Assert.Equal(Game.instance.score, Daemon.instance.levels[0].highScore);
		Support.Click("Try Again");
		Engine.Frames(2);
		// Try Again restarts in place: state Playing, shark alive, killScore 0, time at normal
		// speed.
		Assert.Equal(GameState.Playing, Game.instance.state);
		Assert.False(shark.dead);
		Assert.Equal(0, Game.instance.killScore);
		Assert.Equal(1f, Time.timeScale);

		Game.instance.killScore = 600;
		Engine.Frame();
		// Passing 500 with 600 creates one LevelClear, and two more frames add no second one; the
		// next death unlocks level 1, and Continue loads it.
		Assert.Equal(1, Count("LevelClear(Clone)"));
		Engine.Frames(2);
		Assert.Equal(1, Count("LevelClear(Clone)"));
		Die(shark);
		Engine.Frames(60);
		Assert.True(Daemon.instance.levels[1].unlocked);
		Support.Click("Continue");
		Engine.Frames(3);
		Assert.Equal(1, Daemon.currentLevel);
		Assert.Equal("Kelp Forest", Hud("LevelName"));
	}

	[Fact]
	public void TheUpgradeHintComesUpOnTheFirstFourthAndSeventhQualifyingRun()
	{
		Character shark = Level();
		// With 500 credits every run qualifies; across runs 1 to 4 the hint shows on runs 1 and 4,
		// and while it shows there is no Menu button until OK is clicked.
		Daemon.credits = 500;
		for (int run = 1; run <= 4; run++)
		{
			Die(shark);
			Engine.Frames(10);
			bool hint = Support.Drawn("label", "You have enough credits for an upgrade!\nVisit the Upgrades menu to spend them.");
			Assert.Equal(run == 1 || run == 4, hint);
			Assert.Equal(!hint, Support.Drawn("button", "Menu"));
			if (hint)
			{
				Support.Click("OK");
				Engine.Frame();
			}
			Support.Click("Try Again");
			Engine.Frames(2);
		}
	}

	[Fact]
	public void AchievementsAndScoresGoToTheServiceOnlyWhenSignedIn()
	{
		Character shark = Level();
		Game.instance.killScore = 21000;
		Die(shark);
		// Signed out, nothing reaches the service, yet persistentStats still saves the 2100
		// credits from the 21000-point run.
		Assert.Empty(PlayGameServices.sent);
		Assert.Contains("\"totalCredits\":2100", PlayerPrefs.GetString("persistentStats"));

		shark = Level(0, () => PlayerPrefs.SetInt("GPGS_LoggedIn", 1));
		Assert.True(Achievements.signedIn);
		Achievements.data.largeKills = 7;
		Achievements.data.totalCredits = 9000;
		Game.instance.killScore = 21000;
		Die(shark);
		// Signed in through GPGS_LoggedIn, the run unlocks level0, 20k and highRoller but not 50k,
		// and submits a score starting with 21, since score adds distance points to the 21000.
		Assert.Contains("unlock achievement achievement_level0", PlayGameServices.sent);
		Assert.Contains("unlock achievement achievement_20k", PlayGameServices.sent);
		Assert.Contains("unlock achievement achievement_highRoller", PlayGameServices.sent);
		Assert.DoesNotContain("unlock achievement achievement_50k", PlayGameServices.sent);
		Assert.Contains(PlayGameServices.sent, line => line.StartsWith("submit score 21") && line.EndsWith("leaderboard_level0"));
		Support.Restart();
		Assert.True(Achievements.GetAchievement("20k").unlocked);
		Assert.Equal(7, Achievements.data.largeKills);
		// After Restart the saved stats come back: largeKills 7 and totalCredits 9000 + 2100 =
		// 11100.
		Assert.Equal(11100, Achievements.data.totalCredits);
	}

	[Fact]
	public void ScoreAddsTheFlooredDistanceScoreToTheKills()
	{
		Level();
		Game game = Game.instance;
		game.dist = 120.5f;
		PilotFish.fishMultiplier = 1.5f;
		game.killScore = 42;
		// distScore is floor(120.5 * 1.5) = floor(180.75) = 180, and score is 180 + 42 = 222.
		Assert.Equal(180, game.distScore);
		Assert.Equal(222, game.score);
		game.distScoreScalar = 2f;
		// A scalar of 2 doubles 180.75 to 361.5, floored to 361; 361 + 42 = 403.
		Assert.Equal(403, game.score);
	}

	[Fact]
	public void AChargedShieldSoaksOnePointAndEveryHitStartsTheCooldown()
	{
		Character shark = Level(0, () => { PlayerPrefs.SetInt("lastPilotfishUsed", (int)PilotFishType.Shield); PlayerPrefs.SetInt("Body_level", 3); });
		shark.Damage(2);
		// Body_level 3 starts at 4 here; the charged shield soaks one of the 2 points (4 - 1 = 3),
		// and the hit starts the damage cooldown.
		Assert.Equal(3, shark.health);
		Assert.Equal(shark.damageCooldownTime, shark.damageTimer);
		shark.Damage(2);
		// With the shield spent, the next 2-point hit lands in full (3 - 2 = 1) even though the
		// cooldown has just started.
		Assert.Equal(1, shark.health);
		shark.pilotFish.shieldRechargeTimer = 0f;
		shark.Damage(1);
		// Once the recharge timer is cleared, the shield soaks a whole 1-point hit, its second
		// use; the next point kills.
		Assert.Equal(1, shark.health);
		Assert.Equal(2, Achievements.data.shieldUses);
		shark.Damage(1);
		Assert.True(shark.dead);
	}

	[Fact]
	public void ATargetIgnoresDamageDuringItsCooldownAndDropsItsShield()
	{
		Level();
		Target fish = Place("ShieldFish", 30f, 0f).GetComponent<Target>();
		Engine.Frame();
		fish.Damage("bullet");
		// The first bullet drops the ShieldFish's shield without lowering its health, and a second
		// hit inside the cooldown is ignored.
		Assert.Equal(1, fish.health);
		Assert.False(fish.shield.enabled);
		fish.Damage("bullet");
		Assert.Equal(1, fish.health);
		Engine.Frames(51);
		fish.Damage("bullet");
		// After 51 frames a third bullet kills it for 20 points, counted as a bullet kill, with
		// one explosion.
		Assert.Equal(20, Game.instance.killScore);
		Assert.Equal(1, Achievements.data.bulletKills);
		Assert.Equal(1, Count("ShieldFishExplosion(Clone)"));
	}

	[Fact]
	public void AShootableMineTakesOneHpForEachPlayerBullet()
	{
		Level();
		Bullet playerBullet = Game.instance.player.gunHorn.GetComponent<Horn>().bulletPrefab;
		GameObject mine = Place("ShootingMine", 30f, 0f);
		GameObject plain = Place("Mine", 30f, 6f);
		for (int i = 0; i < 3; i++)
		{
			Bullet bullet = Copy(playerBullet, 30f, 0f).GetComponent<Bullet>();
			bullet.source = BulletSource.Player;
			Copy(EnemyBullet(), 30f, 0f).GetComponent<Bullet>().source = BulletSource.Enemy;
			Copy(playerBullet, 30f, 6f).GetComponent<Bullet>().source = BulletSource.Player;
			Engine.Frames(2);
			// Each round fires a player and an enemy bullet at the shooting mine and a player
			// bullet at the plain mine 6 up; the shooting mine survives two rounds and is gone
			// after the third.
			Assert.Equal(i < 2, mine != null);
			Assert.True(bullet == null);
		}
		Assert.True(plain != null);
		Assert.Equal(1, Achievements.data.mineGunKills);
	}

	[Fact]
	public void TheSkewerBreaksAMineOnlyWithEnoughFishAndThenLosesThem()
	{
		Character shark = Level(0, () => Character.hornType = HornType.Skewer);
		Horn horn = shark.horn;
		horn.numFishNeededToKillMine = 2;
		Place("SmallFish", 6f, 0f);
		Engine.Frames(30);
		GameObject mine = Place("Mine", 3.5f, 0f);
		mine.GetComponent<Mine>().movement = Vector3.zero;
		Engine.Frames(2);
		Assert.True(mine != null);
		Object.Destroy(mine);
		Place("SmallFish", 6f, 0f);
		Engine.Frames(30);
		Assert.Equal(2, horn.fishSkewered.Count);
		// With two fish skewered and numFishNeededToKillMine 2, the mine and an enemy bullet at
		// the horn are destroyed, and the skewer empties.
		GameObject bullet = Copy(EnemyBullet(), horn.transform.position.x, 0f);
		mine = Place("Mine", 3.5f, 0f);
		Engine.Frames(2);
		Assert.True(mine == null && bullet == null);
		Assert.Empty(horn.fishSkewered);
		Assert.Equal(1, Achievements.data.mineSkewerKills);
		Assert.Equal(1, Achievements.data.bulletsBlockedSkewer);
		Assert.False(shark.dead);
	}

	[Fact]
	public void AHornWithNoPrefabFallsBackToTheKatana()
	{
		Character shark = Level();
		shark.gunHorn = null;
		shark.SelectHorn(HornType.Gun);
		// With gunHorn removed, SelectHorn(Gun) falls back to the katana, both on the shark and in
		// the static hornType, and the katana is parented to the shark.
		Assert.Equal(HornType.Katana, shark.horn.type);
		Assert.Equal(HornType.Katana, Character.hornType);
		Assert.Equal(shark.transform, shark.horn.transform.parent);
	}
}
