using UnityEngine;

public class Shrink : MonoBehaviour {
	Vector3 initialScale;
	public float timeToZero = 1.0f;
	float time;

	// Use this for initialization
	public void Start () {
		initialScale = transform.localScale;
	}
	
	// Update is called once per frame
	public void Update () {
		// Lerp clamps at 1, so the scale stays zero once time passes timeToZero.
		transform.localScale = Vector3.Lerp(initialScale, Vector3.zero,time/timeToZero);
		time += Time.deltaTime;
	}
}
