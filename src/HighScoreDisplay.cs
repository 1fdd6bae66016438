/*
 * Shows the stored high score of the current level through an added locale-number text, or 0 when
 * the level index is past the level list.
 */
using UnityEngine;

public class HighScoreDisplay : MonoBehaviour
{
	private TextMeshPro_LocaleNumber display;
	
	void Awake()
	{
		display = gameObject.AddComponent<TextMeshPro_LocaleNumber>();
		display.culture = new System.Globalization.CultureInfo(Daemon.instance.language);
		// The postfix is set before the number because assigning intNum builds the text at once.
		display.postfix = " -HIGH";
		int currentLevelIndex = Daemon.currentLevel;
		LevelData[] levels = Daemon.instance.levels;
		if(currentLevelIndex >= levels.Length) {
			display.intNum = 0;
		}
		else {
			display.intNum = levels[currentLevelIndex].highScore;
		}
	}
	
	void Update()
	{
	
	}
}
