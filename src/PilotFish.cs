/*
 * Pilot fish tethered to the shark, with behaviour picked by type: a shield that absorbs hits once
 * recharged, a gun with the same burst cycle as the gun horn, or a points fish that shows points
 * earned. Static fishMultiplier and pointsJustEarned are shared with the rest of the game. A
 * restart returns the fish to where it started and clears its timers, and Update does nothing else
 * while the shark is dead.
 */
using UnityEngine;

public enum PilotFishType {
	None,
	WreckingBall,
	Shield,
	Gun,
	Points
}

public class PilotFish : MonoBehaviour {
	public PilotFishType type = PilotFishType.WreckingBall;
	public float shieldRechargeTime = 10;
	[System.NonSerialized]
	public float shieldRechargeTimer;
	[TooltipAttribute("How long to wait after a burst of fire")]
	public float gunCooldownTime = 20;
	[TooltipAttribute("How long a burst of fire lasts")]
	public float gunFireTime = 10;
	[System.NonSerialized]
	public float gunCooldownTimer;
	[System.NonSerialized]
	public float gunFireTimer;
	[System.NonSerialized]
	public float gunRateTimer;
	[TooltipAttribute("Shots per second")]
	public float gunFireRate = 5;
	public Renderer sprite;
	public float pointFishMultiplier = 1.2f;
	/// <summary>
	/// Static, so the last pilot fish to run Start decides the multiplier for everyone.
	/// </summary>
	public static float fishMultiplier = 1;
	/// <summary>
	/// A points fish reads this and clears it in each frame where it is nonzero.
	/// </summary>
	public static float pointsJustEarned;

	public Rect fireButtonRect;
	private bool fireButtonHeld;
	public Bullet bulletPrefab;
	private bool firing;

	public GameObject shield;

	private string _fire;
	public Texture2D fireButton;
	public Texture2D fireButtonActive;
	public Texture2D fireButtonIcon;
	public Font buttonFont;
	public int buttonFontSize = 29;

	private Vector3 initialPos;
	new public Rigidbody rigidbody;

	public void Awake() {
		rigidbody = GetComponent<Rigidbody>();
		_fire = Localization.Translate("_Fire");
		// The point display prefab is loaded once and stored on Target, where Update below also
		// reads it.
		if(type == PilotFishType.Points && Target.pointDisplayPrefab == null) {
			Target.pointDisplayPrefab = Resources.Load<Transform>("PointDisplay");
		}
	}

	public void Start() {
		initialPos = transform.position;

		if(type == PilotFishType.Points) {
			fishMultiplier = pointFishMultiplier;
		} else {
			fishMultiplier = 1;
		}

		// Character.Start also links its own joint to this fish, so both ends of the tether are
		// set.
		Joint joint = GetComponent<Joint>();
		if(joint != null) {
			joint.connectedBody = Game.instance.player.GetComponent<Rigidbody>();
		}
	}

	public void Update() {
		if(Game.restarting) {
			transform.position = initialPos;
			GetComponent<Rigidbody>().velocity = Vector3.zero;

			shieldRechargeTimer = 0;
			gunCooldownTimer = 0;
			gunFireTimer = 0;
			gunRateTimer = 0;
			firing = false;
		} else if(Game.instance != null && !Game.instance.player.dead) {
			if(type == PilotFishType.Shield) {
				// Character.Damage sets shieldRechargeTimer when the shield absorbs a point; the
				// shield object stays hidden until the timer counts down, e.g. 10 s.
				if(shieldRechargeTimer > 0) {
					shieldRechargeTimer -= Time.deltaTime;
					shield.SetActive(false);
				} else {
					shield.SetActive(true);
				}
			} else if(type == PilotFishType.Gun) {
				Rect r = BGUI.SizeKeepAspectAndPosition(fireButtonRect);
				fireButtonHeld = false;
				foreach(Touch t in Input.touches) {
					// y is flipped from touch coordinates, which start at the bottom, to GUI
					// coordinates, which start at the top.
					if(r.Contains(new Vector2(t.position.x, Screen.height - t.position.y))) {
						fireButtonHeld = true;
						break;
					}
				}
				if(gunCooldownTimer > 0) {
					gunCooldownTimer -= Time.deltaTime;
					// The sprite blinks every frame during cooldown; during a burst, bullets fire
					// 1 / gunFireRate seconds apart from the fish's position offset -0.5 on z.
					sprite.enabled = !sprite.enabled;
				} else {
					sprite.enabled = true;
					if(gunFireTimer > 0) {
						firing = true;
						gunFireTimer -= Time.deltaTime;
						if(gunRateTimer > 0) {
							gunRateTimer -= Time.deltaTime;
						} else {
							Bullet bullet = Instantiate(bulletPrefab, transform.position + new Vector3(0, 0, -0.5f), Quaternion.Euler(0, 0, 180)) as Bullet;
							bullet.source = BulletSource.Player;
							bullet.gameObject.layer = (int)Layer.PlayerDamage;
							bullet.movement = new Vector3(20, 0, 0);
							gunRateTimer = 1 / gunFireRate;
						}				
					} else if(firing) {
						firing = false;
						gunCooldownTimer = gunCooldownTime;
					} else if(fireButtonHeld) {
						gunRateTimer = 0;
						gunFireTimer = gunFireTime;
					}
				}
			} else if(type == PilotFishType.Points && pointsJustEarned != 0) {
				// Achievements get the whole-number part while the label shows the full value; the
				// total is then cleared so each earning is shown once.
				Achievements.data.pointFishPoints += (int)pointsJustEarned;
				TMPro.TextMeshPro displayPoints = ((Transform)Instantiate(Target.pointDisplayPrefab, transform.position + new Vector3(0, 1, -2), Quaternion.identity)).GetComponent<TMPro.TextMeshPro>();
				displayPoints.text = pointsJustEarned.ToString();
				pointsJustEarned = 0;
			}
		}
	}

	/// <summary>
	/// Draws the same fire button as the gun horn, plus an icon, saving and restoring the skin's
	/// box style around it.
	/// </summary>
	public void OnGUI() {
		if(type == PilotFishType.Gun && Game.instance != null) {
			GUI.skin = Game.instance.UISkin;
			Texture2D origTex = GUI.skin.box.normal.background;
			Vector2 origCont = new Vector2(GUI.skin.box.contentOffset.x, GUI.skin.box.contentOffset.y);
			Font origFont = GUI.skin.box.font;
			int origFontSize = GUI.skin.box.fontSize;
			Color origTextColor = GUI.skin.box.normal.textColor;
			GUI.skin.box.normal.background = fireButton;
			GUI.skin.box.contentOffset = new Vector2(0, -2);
			GUI.skin.box.normal.textColor = Color.red;
			GUI.skin.box.font = buttonFont;
			BGUI.SizeFont(GUI.skin.box, buttonFontSize);

			if(gunCooldownTimer > 0 || gunFireTimer > 0 || firing) {
				GUI.color = new Color(1, 1, 1, 0.25f);
			} else {
				GUI.color = Color.white;

			}

			if(firing) {
				GUI.skin.box.normal.background = fireButtonActive;
			}
			GUI.Box(BGUI.SizeKeepAspectAndPosition(fireButtonRect), new GUIContent(_fire, fireButtonIcon));
			GUI.color = Color.white;
			GUI.skin.box.normal.background = origTex;
			GUI.skin.box.contentOffset = origCont;
			GUI.skin.box.font = origFont;
			GUI.skin.box.fontSize = origFontSize;
			GUI.skin.box.normal.textColor = origTextColor;
		}
	}
}
