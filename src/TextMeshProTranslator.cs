/*
 * Once on wake, replaces the label's trimmed text with its translation.
 */
using System;
using UnityEngine;

public class TextMeshProTranslator : MonoBehaviour
{
	private void Awake() {
		var text = GetComponent<TMPro.TextMeshPro>();
		var textString = text.text.Trim();
		text.text = Localization.Translate(textString);
	}
}
