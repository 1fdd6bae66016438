/*
 * Randomizes the rate and colors of a TextureBlinker on the same object once on start, then
 * removes itself.
 */
using UnityEngine;

public class TextureBlinkerEntropy : MonoBehaviour {
	public float randRate = 5.2f;
	public float randColorChange = 0.1f;

	float normal{
		get{
			// Averages three uniform values and rescales the result to the range -1 to 1, so it
			// clusters around zero more than a single draw would.
			return -1f + 2f*(Random.value+Random.value+Random.value)/3f;			
		}
	}
	void Start () {
		TextureBlinker blinker = GetComponent<TextureBlinker>();


		blinker.blinkRate += randRate * normal;

		blinker.onColor.r += randColorChange * normal;
		blinker.onColor.g += randColorChange * normal;
		blinker.onColor.b += randColorChange * normal;
		
		blinker.offColor.r += randColorChange * normal;
		blinker.offColor.g += randColorChange * normal;
		blinker.offColor.b += randColorChange * normal;


		Destroy(this);
	}
}
