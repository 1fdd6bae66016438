/*
 * A tile that drifts at a fixed speed while play is active and is removed after its lifetime or on
 * restart. Tiles link into a chain, and the front tile drags the rest along at 50-unit x spacing.
 */
using UnityEngine;

public class ThingMover : MonoBehaviour {
	public float Xspeed = -5.0f;
	public float Yspeed = 0.0f;
	public float Zspeed = 0.0f;
	public float lifetime = 5.0f;

	[Tooltip("This card will always be spawned first in the set. Use this on a card such that if the game started in it you wouldn't have to immediately move to avoid dying.")]
	public bool firstCard = false;

	[Tooltip("The first level in the Daemon.levels set that this card will appear on")]
	public int minLevel = 0;

	[Tooltip("The last level in the Daemon.levels set that this card will appear on")]
	public int maxLevel = 0;

	public ThingMover previous;
	public ThingMover next;

	float timer = 0.0f;



	// Update is called once per frame
	void Update () {
	
		if(Game.instance.state == GameState.Playing && !Game.paused && !Game.instance.player.dead){
			// Only the head of the chain moves itself. Once a previous tile is destroyed, Unity
			// reports it as null, and this tile becomes the head.
			if(previous == null){
				MoveTo(transform.position + new Vector3(Xspeed * Time.deltaTime,Yspeed * Time.deltaTime,Zspeed * Time.deltaTime));
			}
			timer += Time.deltaTime;
			
			if(timer >= lifetime){
				Destroy(gameObject);
			}
		}

		if(Game.restarting){
			Destroy(gameObject);
		}
	}

	public void MoveTo(Vector3 position){
		transform.position = position;

		if(next != null){
			next.MoveTo(transform.position + new Vector3(50,0,0));
		}
	}

}
