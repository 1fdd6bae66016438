/*
 * Pulses a material color between offColor and onColor along a sine of time. blinkRate is an
 * angular speed, so 3.3 gives a cycle of roughly 1.9 seconds.
 */
using UnityEngine;

public class TextureBlinker : MonoBehaviour {

	public float blinkRate = 3.3f;
	public string  targetColor = "_TintColor";

	public Color onColor = Color.white;
	public Color offColor = Color.black;

	// Update is called once per frame
	void Update () {
		float t = 0.5f + Mathf.Sin(Time.time * blinkRate)*0.5f;

		GetComponent<Renderer>().material.SetColor(targetColor,Color.Lerp(offColor,onColor,t));
	}
}
