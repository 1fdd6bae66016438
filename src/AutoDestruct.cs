using UnityEngine;

/// <summary>
/// Destroys its object after selfDestructTimer seconds, or at once when the game restarts.
/// </summary>
public class AutoDestruct : MonoBehaviour {
	public float selfDestructTimer;

	float timer;

	// Use this for initialization
	public virtual void Start () {

		// Zero or negative timers fall back to five seconds.
		if(selfDestructTimer <= 0.0f){
			selfDestructTimer = 5.0f;
		}	
	}
	
	// Update is called once per frame
	public virtual void Update () {

		timer += Time.deltaTime;

		if(timer >= selfDestructTimer || Game.restarting){
			Destroy(gameObject);
		}	
	}
}
