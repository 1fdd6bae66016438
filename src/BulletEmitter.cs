/*
 * Fires a volley from every bullet source each shotInterval seconds and spawns a telegraph, set to
 * shrink away over telegraphTime, just before each volley.
 */
using UnityEngine;

public class BulletEmitter : MonoBehaviour {
	public Bullet bulletPrefab;
	[TooltipAttribute("Seconds between shots")]
	public float shotInterval = 5;
	private float shotTimer;
	public Transform[] bulletSources;

	public Transform telegraph;
	public float telegraphTime = 0.5f;
	private float lastShotTimer;

	public void Start() {
		// The random start spreads emitters so they do not fire in step.
		shotTimer = Random.value * shotInterval;
	}

	public void Update() {
		shotTimer -= Time.deltaTime;

		// lastShotTimer holds the previous frame's value, so the telegraph spawns only on the
		// frame the timer crosses below telegraphTime; with 0.5, a step from 0.52 to 0.49 triggers
		// it once.
		if(shotTimer < telegraphTime && lastShotTimer >= telegraphTime && telegraph != null) {
			var t = Instantiate(telegraph, transform.position, transform.rotation) as Transform;
			t.parent = transform;
			t.Require<AutoDestruct>().selfDestructTimer = telegraphTime;
			t.Require<Shrink>().timeToZero = telegraphTime;
		}

		if(shotTimer <= 0) {
			shotTimer = shotInterval;
			foreach(var bulletSource in bulletSources) {
				Bullet bullet = Instantiate(bulletPrefab, bulletSource.position + new Vector3(0, 0, -0.5f), bulletSource.rotation) as Bullet;
				bullet.source = BulletSource.Enemy;
				bullet.gameObject.layer = (int)Layer.EnemyDamage;
				bullet.movement = bulletSource.right * -20;
				bullet.GetComponent<Collider>().isTrigger = true;
			}
		}

		lastShotTimer = shotTimer;
	}	
}
