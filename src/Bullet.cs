/*
 * Trigger handling for bullets: world and enemy bullets hurt the shark or are blocked by an
 * explosive horn or a full skewer horn, while player bullets are ignored here.
 */
using UnityEngine;

public enum BulletSource {
	World,
	Enemy,
	Player
}

/// <summary>
/// Layer numbers given to bullets. Layer 13 is taken by explosions (see Target).
/// </summary>
public enum Layer {
	EnemyDamage = 8,
	PlayerDamage = 9
}

public class Bullet : LevelObject {
	public BulletSource source = BulletSource.World;

	public int damage = 1;

	public void OnTriggerEnter(Collider c) {
		if(source == BulletSource.World || source == BulletSource.Enemy) {
			Horn horn = c.GetComponent<Horn>();
			if(horn != null) {
				if(horn.type == HornType.Explosive) {
					Achievements.data.bulletsBlockedExplosive++;
					Destroy(gameObject);
				} else if(horn.type == HornType.Skewer && horn.fishSkewered.Count >= horn.numFishNeededToKillMine) {
					Achievements.data.bulletsBlockedSkewer++;
					Destroy(gameObject);
				}
			} else {
				Character player = c.GetComponent<Character>();
				if(player != null && !player.dead && player.damageTimer <= 0) {
					player.Damage(damage);
					Destroy(gameObject);
				}
			}
		}
	}

	/// <summary>
	/// Stay repeats the check, so a bullet resting on the shark hits as soon as the damage cooldown
	/// ends.
	/// </summary>
	public void OnTriggerStay(Collider c) {
		OnTriggerEnter(c);
	}
}
