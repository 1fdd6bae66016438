/*
 * Player shark: moves toward the joystick each physics step within fixed bounds, swaps among
 * unlocked horns, tethers the chosen pilot fish by a joint, and takes damage with a blinking
 * invulnerability window. Start sets health, spawns the horn and fish, and caches the static horn
 * upgrade that NextHorn reads. On death the shark hides itself and stores per-level best scores
 * and unlocks. The static hornType carries the chosen horn across shark instances.
 */
using UnityEngine;
using System.Collections.Generic;

public enum HornType {
	Katana,
	Skewer,
	SuperKatana,
	Saw,
	Explosive,
	Gun
}

public class Character : MonoBehaviour {
	new public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
	public float minX = -10, maxX = 20;
	public float maxHeight = 10, minHeight = -10;
	public float swimForce = 2.65f;
	float swimUpForce = 5;
	public int health = 1;
	[System.NonSerialized]
	public int max_health = 1; //how much health the shark has
	public bool dead;
	public float damageCooldownTime = 3;
	public float movementAnimationSpeedMultiplier = 1;

	public static HornType hornType = HornType.Katana;
	/// <summary>
	/// Seconds of invulnerability left; every damage path here checks that it is at most zero
	/// before hitting.
	/// </summary>
	[System.NonSerialized]
	public float damageTimer;

	public Transform hornPosition;
	public Horn horn;
	public Transform pilotFishPosition;
	public PilotFish pilotFish;
	public Transform skewerHorn;
	public Transform katanaHorn;
	public Transform superKatanaHorn;
	public Transform sawHorn;
	public Transform explosiveHorn;
	public Transform gunHorn;

	public PilotFish noneFish;
	public PilotFish wreckingBallFish;
	public PilotFish gunFish;
	public PilotFish shieldFish;
	public PilotFish pointsFish;

	public Joystick controller;
	private bool wait4switch;

	public Renderer sharkRenderer;

	public Transform hitWallFx;
	public Transform deathFx;
	public AudioClip playOnHeal;

	public Animation currentAnimation;

	/// <summary>
	/// Cached by the first Start; its level is read as a bitmask of unlocked horns by NextHorn.
	/// </summary>
	static UpgradeData hornUpgrade;

	public Material level0Shark;
	public Material level1Shark;
	public Material level2Shark;
	public Material level3Shark;
	public Material level4Shark;

	public void Start() {
		dead = false;

		SelectHorn(hornType);

		max_health = PlayerPrefs.GetInt("Body_level") + 1; //save shark's health at the time of Start();
		health = max_health;

		// Every PilotFishType value has a case, so pilotFish is set before the joint below links
		// to it.
		switch(Daemon.instance.selectedPetFish) {
		case PilotFishType.None:
			pilotFish = Instantiate(noneFish, pilotFishPosition.position, pilotFishPosition.rotation) as PilotFish;
			break;
		case PilotFishType.WreckingBall:
			pilotFish = Instantiate(wreckingBallFish, pilotFishPosition.position, pilotFishPosition.rotation) as PilotFish;
			break;
		case PilotFishType.Shield:
			pilotFish = Instantiate(shieldFish, pilotFishPosition.position, pilotFishPosition.rotation) as PilotFish;
			break;
		case PilotFishType.Gun:
			pilotFish = Instantiate(gunFish, pilotFishPosition.position, pilotFishPosition.rotation) as PilotFish;
			break;
		case PilotFishType.Points:
			pilotFish = Instantiate(pointsFish, pilotFishPosition.position, pilotFishPosition.rotation) as PilotFish;
			break;
		}
		GetComponent<Joint>().connectedBody = pilotFish.GetComponent<Rigidbody>();

		switch(Game.instance.currentHealthUpgradeLevel) {
		case 4:
			sharkRenderer.material = level4Shark;
			break;
		case 3:
			sharkRenderer.material = level3Shark;
			break;
		case 2:
			sharkRenderer.material = level2Shark;
			break;
		case 1:
			sharkRenderer.material = level1Shark;
			break;
		case 0:
		default:
			sharkRenderer.material = level0Shark;
			break;
		}

		// The search runs only while the static field is null; if several upgrades are named
		// Horns, the last one wins.
		if(hornUpgrade == null) {
			foreach(UpgradeData upgrade in Daemon.instance.upgrades) {
				if(upgrade.name == "Horns") {
					hornUpgrade = upgrade;
				}
			}
		}
	}

	private Vector3 lastMovement;

	public void Update() {
		// wait4switch blocks repeats until fewer than three touches remain and H is not newly
		// pressed, so one gesture switches one horn.
		if(Input.touchCount >= 3 || Input.GetKeyDown(KeyCode.H)) {
			if(!wait4switch) {
				NextHorn();
				wait4switch = true;
			}
		} else {
			wait4switch = false;
		}

		if(!dead && damageTimer > 0) {
			damageTimer -= Time.deltaTime;
			// Toggling every frame blinks the shark during the cooldown; once it ends, the
			// renderer is shown unless the shark is dead.
			sharkRenderer.enabled = !sharkRenderer.enabled;
		} else {
			sharkRenderer.enabled = !dead;
		}
	}

	public void FixedUpdate() {
		if(!dead && !Game.paused) {
			// Clearing velocities each step keeps collisions from pushing the shark; only
			// MovePosition moves it.
			rigidbody.velocity = Vector3.zero;
			rigidbody.angularVelocity = Vector3.zero;
			controller.gameObject.SetActive(true);
			// Joystick input is halved, then scaled by Daemon.sensitivity, as an offset from the
			// current position.
			Vector3 movement = new Vector3(controller.position.x * 0.5f, controller.position.y * 0.5f, 0);
			Vector3 target = GetComponent<Rigidbody>().position + movement * Daemon.sensitivity;

			target = new Vector3(Mathf.Clamp(target.x, minX, maxX), Mathf.Clamp(target.y, minHeight, maxHeight));

			// Animation speed follows horizontal input unless the shark is pinned at a side bound;
			// e.g. x input 1 gives movement.x 0.5 and speed 1.5 with multiplier 1.
			if(target.x > minX && target.x < maxX) {
				currentAnimation["Take 001"].speed = 1 + movement.x * movementAnimationSpeedMultiplier;
			} else {
				currentAnimation["Take 001"].speed = 1;
			}

			rigidbody.MovePosition(target);
		} else {
			controller.gameObject.SetActive(false);
		}
	}

	public void OnTriggerEnter(Collider c) {
		if(!dead && damageTimer <= 0) {
			Obstacle o = c.gameObject.GetComponent<Obstacle>();
			// Anchor and Mine are skipped by type name; Anchor applies its own damage to the shark
			// from its trigger. OnPlayerHit fires only here on first contact.
			if(o != null && o.GetType().Name != "Anchor" && o.GetType().Name != "Mine") {
				o.OnPlayerHit();
				if(o.instantKill) {
					Die();
				} else {
					if(o.indestructable) {
						Instantiate(hitWallFx, transform.position, Quaternion.identity);
					}
					Damage(o.damage);
				}
			}
		}
	}

	/// <summary>
	/// Repeats the contact damage, without OnPlayerHit, whenever the cooldown runs out while still
	/// overlapping.
	/// </summary>
	public void OnTriggerStay(Collider c) {
		if(!dead && damageTimer <= 0) {
			Obstacle o = c.gameObject.GetComponent<Obstacle>();
			if(o != null && o.GetType().Name != "Anchor" && o.GetType().Name != "Mine") {
				if(o.instantKill) {
					Die();
				} else {
					if(o.indestructable) {
						Instantiate(hitWallFx, transform.position, Quaternion.identity);
					}
					Damage(o.damage);
				}
			}
		}
	}

	public void SwimUp() {
		GetComponent<Rigidbody>().AddForce(new Vector3(0, swimUpForce, 0), ForceMode.Impulse);
	}

	/// <summary>
	/// Every call counts as a hit taken and starts the cooldown, even when the shield absorbs all
	/// of it.
	/// </summary>
	public void Damage(int amount) {
		Achievements.data.hitsTaken++;

		// A recharged shield fish absorbs one point and starts recharging: amount 1 becomes 0 and
		// costs no health, amount 2 becomes 1.
		if(pilotFish != null && pilotFish.type == PilotFishType.Shield && pilotFish.shieldRechargeTimer <= 0) {
			pilotFish.shieldRechargeTimer = pilotFish.shieldRechargeTime;
			amount--;
			Achievements.data.shieldUses++;
		}

		damageTimer = damageCooldownTime;
		if(amount > 0) {
			health -= amount;
			if(health <= 0) {
				Die();
			}
		}
	}

	public void Die() {
		dead = true;
		lastMovement = Vector3.zero;
		GetComponent<Collider>().enabled = false;
		horn.GetComponent<Collider>().enabled = false;
		GetComponent<Rigidbody>().velocity = Vector3.zero;
		sharkRenderer.enabled = false;

		if(horn.type == HornType.Skewer) {
			foreach(Target t in horn.fishSkewered) {
				if(t != null) {
					Destroy(t.gameObject);
				}
			}
			horn.fishSkewered = new List<Target>();
		}

		Instantiate(deathFx, transform.position, Quaternion.identity);

		// Each of the three scores is kept as its own best, so a run can raise one without the
		// others.
		if(Daemon.instance.levels[Daemon.currentLevel].highScore < (int)Game.instance.score) {
			Daemon.instance.levels[Daemon.currentLevel].highScore = (int)Game.instance.score;
		}
		if(Daemon.instance.levels[Daemon.currentLevel].distScore < (int)Game.instance.distScore) {
			Daemon.instance.levels[Daemon.currentLevel].distScore = (int)Game.instance.distScore;
		}
		if(Daemon.instance.levels[Daemon.currentLevel].killScore < (int)Game.instance.killScore) {
			Daemon.instance.levels[Daemon.currentLevel].killScore = (int)Game.instance.killScore;
		}
		// The next level unlocks when this run's score reaches its requirement; the last level has
		// no next.
		if(Daemon.currentLevel != Daemon.instance.levels.Length - 1 && Game.instance.score >= Daemon.instance.levels[Daemon.currentLevel + 1].unlockRequirement) {
			Daemon.instance.levels[Daemon.currentLevel + 1].unlocked = true;
		}
	}

	/// <summary>
	/// Steps through HornType values in order, wrapping to 0, and stops at the first whose bit in
	/// hornUpgrade.level is set; with level 19 (bits 0, 1 and 4), from Skewer it skips 2 and 3 and
	/// picks Explosive. Needs hornUpgrade, which Start sets.
	/// </summary>
	public void NextHorn() {
		int nextHorn = (int)hornType;
		do {
			nextHorn++;
			if(nextHorn >= System.Enum.GetNames(typeof(HornType)).Length) {
				nextHorn = 0;
			}
		} while((hornUpgrade.level & (1 << nextHorn)) == 0);
		SelectHorn((HornType)nextHorn);
	}

	/// <summary>
	/// Replaces the current horn; a type whose prefab field is unset falls back to the katana via
	/// goto default, and hornType records what was actually spawned.
	/// </summary>
	public void SelectHorn(HornType type) {
		if(horn != null) {
			Destroy(horn.gameObject);
		}

		switch(type) {
		case HornType.Saw:
			if(sawHorn != null) {
				horn = ((Transform)Instantiate(sawHorn, hornPosition.position, Quaternion.identity)).GetComponent<Horn>();
				hornType = HornType.Saw;
			} else {
				goto default;
			}
			break;
		case HornType.Explosive:
			if(explosiveHorn != null) {
				horn = ((Transform)Instantiate(explosiveHorn, hornPosition.position, Quaternion.identity)).GetComponent<Horn>();
				hornType = HornType.Explosive;
			} else {
				goto default;
			}
			break;
		case HornType.Skewer:
			if(skewerHorn != null) {
				horn = ((Transform)Instantiate(skewerHorn, hornPosition.position, Quaternion.identity)).GetComponent<Horn>();
				hornType = HornType.Skewer;
			} else {
				goto default;
			}
			break;
		case HornType.SuperKatana:
			if(superKatanaHorn != null) {
				horn = ((Transform)Instantiate(superKatanaHorn, hornPosition.position, Quaternion.identity)).GetComponent<Horn>();
				hornType = HornType.SuperKatana;
			} else {
				goto default;
			}
			break;
		case HornType.Gun:
			if(gunHorn != null) {
				horn = ((Transform)Instantiate(gunHorn, hornPosition.position, Quaternion.identity)).GetComponent<Horn>();
				hornType = HornType.Gun;
			} else {
				goto default;
			}
			break;
		case HornType.Katana:
		default:
			horn = ((Transform)Instantiate(katanaHorn, hornPosition.position, Quaternion.identity)).GetComponent<Horn>();
			hornType = HornType.Katana;
			break;
		}

		// The horn is parented to the shark so it follows it, and it is handed the shark renderer;
		// the final type is saved as lastHornUsed.
		horn.GetComponent<CopyRendererState>().copyMe = sharkRenderer;
		horn.transform.parent = transform;
		PlayerPrefs.SetInt("lastHornUsed", (int)hornType);
	}

	public void Heal() {
		if(playOnHeal != null) {
			SoundManager.Instance.CreateSoundObject(playOnHeal);
		}
		health = Mathf.Min(max_health, health + 1);
	}
}
