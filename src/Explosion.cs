/*
 * Extends AutoDestruct's timed removal with a camera shake on start, a drift by movement each
 * frame, and removal of its collider soon after spawning.
 */
using UnityEngine;

public class Explosion : AutoDestruct {

	public float explosionCameraShakeForce = 1.0f;
	public Vector3 movement = Vector3.zero;

	int colliderCounter = 0;

	// Use this for initialization
	public override void Start () {
		base.Start();

		GameCamera.main.shakeForce = explosionCameraShakeForce;
	}
	
	// Update is called once per frame
	public override void Update () {
		base.Update();

		transform.position += movement * Time.deltaTime;
	}

	public void FixedUpdate(){
		colliderCounter++;

		// The counter is incremented first and reaches 3 on the third FixedUpdate, so the collider
		// exists for two physics steps.
		if(colliderCounter > 2 && GetComponent<Collider>() != null){
			Destroy(GetComponent<Collider>());
		}
	}
}
