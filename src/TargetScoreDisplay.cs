/*
 * Shows the points needed to unlock the next level, or pointsToCompleteLastLevel on the last
 * level. Culture and postfix are set before intNum, which renders the text at once.
 */
using System.Globalization;
using UnityEngine;

public class TargetScoreDisplay : MonoBehaviour
{
	private TextMeshPro_LocaleNumber display;
	
	void Awake()
	{
		display = gameObject.AddComponent<TextMeshPro_LocaleNumber>();
		display.culture = new CultureInfo(Daemon.instance.language);
		int nextLevelIndex = Daemon.currentLevel + 1;
		LevelData[] levels = Daemon.instance.levels;
		display.postfix = " -NEXT";
		// For example, currentLevel 2 with three levels gives index 3, past the end of the list.
		if(nextLevelIndex >= levels.Length) {
			display.intNum = Daemon.instance.pointsToCompleteLastLevel;
		}
		else {
			display.intNum = levels[nextLevelIndex].unlockRequirement;
		}
	}
	
	void Update()
	{
	}
}
