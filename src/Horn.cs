/*
 * Horn attached to the shark; only the Gun type does anything per frame, running a fire-button
 * burst cycle and drawing that button. Skewer state in fishSkewered and numFishNeededToKillMine is
 * read by Bullet and by Character.Die. The cycle goes from idle to firing for gunFireTime once the
 * button is held, then cools down for gunCooldownTime, then returns to idle.
 */
using UnityEngine;
using System.Collections.Generic;

public class Horn : MonoBehaviour {
	public HornType type;

	[System.NonSerialized]
	public float gunCooldownTimer;
	[System.NonSerialized]
	public float gunFireTimer;
	[TooltipAttribute("How long to wait after a burst of fire")]
	public float gunCooldownTime = 20;
	[TooltipAttribute("How long a burst of fire lasts")]
	public float gunFireTime = 10;
	[System.NonSerialized]
	public float gunRateTimer;
	[TooltipAttribute("Shots per second")]
	public float gunFireRate = 5;
	[TooltipAttribute("Where on the prefab bullets originate from")]
	public Transform bulletSource;
	public Rect fireButtonRect;
	
	private bool fireButtonHeld;
	public Bullet bulletPrefab;
	private bool firing;

	public Texture2D fireButtonTexture;
	public Texture2D fireButtonTextureActive;
	private string _fire;

	public int damage = 1;
	public Transform justKilledMineWithSkewerFX;

	[System.NonSerialized]
	public List<Target> fishSkewered = new List<Target>();
	public int numFishNeededToKillMine = 10;

	public Font buttonFont;
	public int buttonFontSize = 29;

	public void Awake() {
		_fire = Localization.Translate("_Fire");
	}

	private void Start() {
	}

	void Update() {
		if(type == HornType.Gun) {
			// A restart clears the cycle so the gun is ready at once.
			if(Game.restarting) {
				gunCooldownTimer = 0;
				gunFireTimer = 0;
				gunRateTimer = 0;
				firing = false;
			} else {
				Rect r = BGUI.SizeKeepAspectAndPosition(fireButtonRect);
				fireButtonHeld = false;
				foreach(Touch t in Input.touches) {
					// Touch y is flipped because touches count from the bottom of the screen while
					// GUI rects count from the top.
					if(r.Contains(new Vector2(t.position.x, Screen.height - t.position.y))) {
						fireButtonHeld = true;
						break;
					}
				}
				if(gunCooldownTimer > 0) {
					gunCooldownTimer -= Time.deltaTime;
				} else if(gunFireTimer > 0) {
					firing = true;
					gunFireTimer -= Time.deltaTime;
					if(gunRateTimer > 0) {
						gunRateTimer -= Time.deltaTime;
					} else {
						// At most one shot per frame; gunFireRate 5 means 0.2 s between shots, so
						// a 10 s burst gives about 50.
						Bullet bullet = Instantiate(bulletPrefab, bulletSource.position, Quaternion.Euler(0, 0, 180)) as Bullet;
						bullet.source = BulletSource.Player;
						bullet.gameObject.layer = (int)Layer.PlayerDamage;
						bullet.movement = new Vector3(20, 0, 0);
						gunRateTimer = 1 / gunFireRate;
					}
				} else if(firing) {
					// firing stays set through the burst, so the frame after the burst ends starts
					// the cooldown.
					firing = false;
					gunCooldownTimer = gunCooldownTime;
				} else if(fireButtonHeld) {
					gunRateTimer = 0;
					gunFireTimer = gunFireTime;
				}
			}
		}
	}

	public void OnGUI() {
		if(type == HornType.Gun && Game.instance != null) {
			GUI.skin = Game.instance.UISkin;
			// The shared skin's box style is saved here and restored after drawing so other GUI is
			// not changed.
			Texture2D origTex = GUI.skin.box.normal.background;
			Vector2 origCont = new Vector2(GUI.skin.box.contentOffset.x, GUI.skin.box.contentOffset.y);
			Font origFont = GUI.skin.box.font;
			int origFontSize = GUI.skin.box.fontSize;
			Color origTextColor = GUI.skin.box.normal.textColor;
			GUI.skin.box.normal.background = fireButtonTexture;
			GUI.skin.box.contentOffset = new Vector2(0, -2);
			GUI.skin.box.normal.textColor = Color.red;
			GUI.skin.box.font = buttonFont;
			BGUI.SizeFont(GUI.skin.box, buttonFontSize);

			// The button is dimmed to quarter alpha while a burst or cooldown is running.
			if(gunCooldownTimer > 0 || gunFireTimer > 0 || firing) {
				GUI.color = new Color(1, 1, 1, 0.25f);
			} else {
				GUI.color = Color.white;
			}

			if(firing) {
				GUI.skin.box.normal.background = fireButtonTextureActive;
			}
			GUI.Box(BGUI.SizeKeepAspectAndPosition(fireButtonRect), _fire);
			GUI.color = Color.white;
			GUI.skin.box.normal.background = origTex;
			GUI.skin.box.contentOffset = origCont;
			GUI.skin.box.font = origFont;
			GUI.skin.box.fontSize = origFontSize;
			GUI.skin.box.normal.textColor = origTextColor;
		}
	}
}
