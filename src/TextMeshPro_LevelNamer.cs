/*
 * Sets the label to the current level's localized name once on wake.
 */
using UnityEngine;
using TMPro;

public class TextMeshPro_LevelNamer : MonoBehaviour
{
	void Awake()
	{
		TextMeshPro tmp = GetComponent<TextMeshPro>();
		tmp.text = Daemon.instance.levels[Daemon.currentLevel].localizedName;
	}
}
