/*
 * Renders prefix, formatted value and postfix on the TextMeshPro of the same object whenever
 * number or intNum is assigned. Changes to culture, prefix or postfix show only on the next
 * assignment.
 */
using System.Globalization;
using TMPro;
using UnityEngine;

public class TextMeshPro_LocaleNumber : MonoBehaviour
{
	public CultureInfo culture;
	
	public string prefix = string.Empty;
	public string postfix = string.Empty;
	
	private float _number;
	public float number
	{
		get { return _number; }
		set {
			_number = value;
			string s;
			if(culture != null){
				// N0 adds group separators and rounds away decimals, so 12345.6 in en-US gives
				// 12,346.
				s = _number.ToString("N0", culture);	
			}
			else {
				s = string.Empty + _number;
			}
			tmp.text = prefix + s + postfix;
		}
	}
	
	public int intNum
	{
		get { return (int)_number; }
		set {
			_number = value;
			string s;
			if(culture != null) {
				s = value.ToString("N0", culture);
			}
			else {
				s = string.Empty + value;
			}
			tmp.text = prefix + s + postfix;
		}
	}
	
	public TextMeshPro tmp
	{
		get { return GetComponent<TextMeshPro>(); }
	}
}
