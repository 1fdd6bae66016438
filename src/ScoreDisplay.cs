/*
 * Each LateUpdate writes the game score into an added locale-number text and compares it with the
 * sibling target and high-score displays. Beating the target pulses the outline color and width of
 * both the score and the target text. Reaching the high score copies the score into the high
 * display and tints it.
 */
using System.Globalization;
using TMPro;
using UnityEngine;

public class ScoreDisplay : MonoBehaviour 
{
	private TextMeshPro_LocaleNumber display;
	private TextMeshPro_LocaleNumber target;
	private TextMeshPro_LocaleNumber high;
	
	public float pulseSpeed = 3f;
	public float textOutlineWidth = 0.35f;
	public float textOutlineWidthPulse = 0.2f;
	public Color textOutlineColor1 = Color.cyan;
	public Color textOutlineColor2 = Color.green;
	public Color targetOutlineColor1 = Color.blue;
	public Color targetOutlineColor2 = Color.green;
	public Color highScoreColor = Color.magenta;
	
	private TargetScoreDisplay targetDisplay;
	private HighScoreDisplay highDisplay;

	private TextMeshPro displayText
	{
		get { return display.GetComponent<TextMeshPro>(); }
	}
	
	private TextMeshPro targetText
	{
		get { return target.GetComponent<TextMeshPro>(); }
	}
		
	private TextMeshPro highText
	{
		get { return high.GetComponent<TextMeshPro>(); }
	}
	
	void Start() {
		display = gameObject.AddComponent<TextMeshPro_LocaleNumber>();
		display.culture = new CultureInfo(Daemon.instance.language);
		targetDisplay = transform.parent.GetComponentInChildren<TargetScoreDisplay>();
		highDisplay = transform.parent.GetComponentInChildren<HighScoreDisplay>();
	}

	void LateUpdate()
	{
		// The sibling numbers are looked up lazily and retried each frame while still missing.
		if (target == null) target = targetDisplay.GetComponent<TextMeshPro_LocaleNumber>();
		if (high == null) high = highDisplay.GetComponent<TextMeshPro_LocaleNumber>();
		display.intNum = (int)Game.instance.score;
		// Maps the sine to the range 0 to 1, so with the default widths the outline swings between
		// 0.35 and 0.55.
		float outlinePulse = 0.5f + 0.5f * Mathf.Sin(Time.time * pulseSpeed);
		float scaledOutline = textOutlineWidth + textOutlineWidthPulse * outlinePulse;
		// Stays clear unless the target was beaten this frame; the high-score branch uses that to
		// choose a fixed or pulsing color.
		Color textOutlineColor = Color.clear;
		
		if (target != null && display.number > target.number)
		{
			textOutlineColor = Color.Lerp(textOutlineColor1, textOutlineColor2, outlinePulse);
			displayText.color = textOutlineColor;
			displayText.outlineWidth = scaledOutline;
			
			Color targetOutlineColor = Color.Lerp(targetOutlineColor1, targetOutlineColor2, outlinePulse);
			targetText.color = targetOutlineColor;
			targetText.outlineWidth = scaledOutline;

		}
		else
		{
			displayText.color = Color.white;
			displayText.outlineWidth = 0;
			if(targetText != null){
				targetText.color = new Color32(255, 0, 0, 255);
			}
		}
		
		if(highText != null) {
			// Because the test is >=, a stored high score of 0 makes this branch hold from the
			// first frame.
			if(display.number >= high.number) {
				high.intNum = display.intNum;
				// Permanently replaces the score's first pulse color for the rest of this
				// component's life.
				textOutlineColor1 = highScoreColor;
				if(textOutlineColor == Color.clear) {
					highText.color = highScoreColor;
				}
				else {
					highText.color = textOutlineColor;
				}
				highText.outlineWidth = scaledOutline;
			}
			else {
				highText.color = Color.gray;
			}
		}
	}
}
