/*
 * Each frame, recolors a 3D play button and its label from the lock state of the sibling
 * LevelSelect. When the selected level is playable, the material emission, material color and
 * label use the normal colors; otherwise all use lockedColor. The two labels are translated once
 * in Awake, so the fields hold localization keys only until then.
 */
using UnityEngine;

public class LevelSelectPlayButton : MonoBehaviour
{
	public string normalText = "_Play";
	public string lockedText = "_Locked";
	public Color normalColor = Color.gray;
	public Color lockedColor = Color.red;
	public Color normalTextColor = Color.green;
	
	private Renderer renderer;
	private LevelSelect levelSelector;
	private TMPro.TextMeshPro textMesh;
	
	void Awake()
	{
		// Searches the parent's hierarchy, so the LevelSelect must sit under the same parent as
		// this button.
		levelSelector = transform.parent.GetComponentInChildren<LevelSelect>();
		
		renderer = GetComponent<Renderer>();
		textMesh = GetComponentInChildren<TMPro.TextMeshPro>();
		normalText = Localization.Translate(normalText);
		lockedText = Localization.Translate(lockedText);
	}
	
    // Update is called once per frame
	void Update ()
	{
		if (levelSelector.IsSelectedLevelUnlocked())
		{
			renderer.material.SetColor("_Emission", normalColor);
			renderer.material.color = normalColor;
			
			textMesh.text = normalText;
			textMesh.faceColor = normalTextColor;
		}
		else
		{
			renderer.material.SetColor("_Emission", lockedColor);
			renderer.material.color = lockedColor;
			textMesh.text = lockedText;
			textMesh.faceColor = lockedColor;
		}
	}

}
