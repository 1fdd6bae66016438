/*
 * Anchor obstacle that damages the shark on contact and is destroyed by a saw horn or a
 * wrecking-ball pilot fish, spawning its cut-up effect if one is set.
 */
using UnityEngine;

public class Anchor : Obstacle {
	public Transform cutUpFX;
	public AudioClip playOnHitPlayer;

	public override void Die() {
		if(cutUpFX != null) {
			Instantiate(cutUpFX, transform.position, Quaternion.identity);
		}
		Destroy(gameObject);
	}

	public override void OnTriggerEnter(Collider collider) {
		base.OnTriggerEnter(collider);
		Horn horn = collider.GetComponent<Horn>();
		if(horn != null) {
			if(horn.type == HornType.Saw) {
				Achievements.data.anchorSawKills++;
				Die();
			}
		} else {
			Character player = collider.GetComponent<Character>();
			// Character skips Anchor in its own trigger handling, so the damage is applied here;
			// the cooldown check keeps the repeated OnTriggerStay calls from hitting every frame.
			if(player != null && !player.dead && player.damageTimer <= 0) {
				if(playOnHitPlayer != null) {
					SoundManager.Instance.CreateSoundObject(playOnHitPlayer);
				}
				player.Damage(damage);
			} else {
				PilotFish pilotFish = collider.GetComponent<PilotFish>();
				if(pilotFish != null && pilotFish.type == PilotFishType.WreckingBall) {
					Die();
				}
			}
		}
	}

	public void OnTriggerStay(Collider collider) {
		OnTriggerEnter(collider);
	}
}
