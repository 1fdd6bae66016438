/*
 * Looks up the scene's UpgradesUI once, and on every enable of this object resets all upgrade rows
 * to their saved selections.
 */
using UnityEngine;

public class UpgradePanelReset : MonoBehaviour
{
	#region GUI Element Variables
	private UpgradesUI upgradeUI;
	#endregion

	#region Unity stuff
	void Awake()
	{
		upgradeUI = FindObjectOfType<UpgradesUI> ();
	}

	void OnEnable()
	{
		// If no UpgradesUI was found in Awake, enabling does nothing.
		if (upgradeUI != null) {
			upgradeUI.ResetAllItemPanels ();
		}
	}
	#endregion
}
