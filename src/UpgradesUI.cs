/*
 * Runs the upgrades screen. Start pairs each Daemon.instance.upgrades entry with the UpgradeGroup
 * at the same index, initializes it, waits a frame and resets its selection. Update keeps the
 * credits label current and realigns every group each frame. The left, right and buy handlers take
 * a group index from the button and ignore indexes outside the array. Apply equips each group's
 * owned selection, then returns to the main menu.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class UpgradesUI : MonoBehaviour {
    #region GUI Element Variables
    public UpgradeGroup[] upgrades;
    public GameObject upgradeItemTemplate;
    public Text titleBar;

    public Text applyButtonTextUI;
    public Text descriptionTextUI;
    public Text creditTextUI;
    #endregion

    #region Localized Strings
    private string _credits;
    private string _cost;
    private string _credits_short;
    private string _purchased;
    #endregion

    #region Unity stuff
    void Awake() {
        _credits = Localization.Translate("_Credits");
        _cost = Localization.Translate("_Cost");
        _credits_short = Localization.Translate("_Credits_SHORT");
        _purchased = Localization.Translate("_Purchased");
    }

    IEnumerator Start() {
        titleBar.text = Localization.Translate("_Upgrades");
        applyButtonTextUI.text = Localization.Translate("_Apply");

        // Loops over Daemon's list, so upgrades needs at least that many entries, and entry i is
        // paired with Daemon.instance.upgrades[i].
        for (int i = 0; i < Daemon.instance.upgrades.Length; ++i) {
            UpgradeData data = Daemon.instance.upgrades[i];
            upgrades[i].Init(upgradeItemTemplate, data);
        }

		// wait for proper init...
		yield return 1;
		
        foreach (UpgradeGroup upgrade in upgrades) {
            upgrade.ResetPreviews();
        }
    }

    void Update() {
        if (creditTextUI.isActiveAndEnabled || descriptionTextUI.isActiveAndEnabled) {
            // Above one billion the amount is replaced by "Lots". For example, 1,500,000,000 shows
            // as the credits label followed by ": Lots".
            if (Daemon.credits > 1000000000) {
                creditTextUI.text = _credits + ": Lots";
            }else {
                creditTextUI.text = _credits + ": " + Daemon.credits;
            }
        }else {
            // The description is cleared only when both labels are inactive.
            descriptionTextUI.text = string.Empty;
        }

        foreach (UpgradeGroup upgrade in upgrades) {
            upgrade.ScrollToSelected();
        }
    }

    void OnEnable() {
    }
    #endregion

    #region Public functions
    public void ResetAllItemPanels() {
        foreach (UpgradeGroup upgrade in upgrades) {
            upgrade.ResetPreviews();
        }
    }

    public void UIMoveRight(int upgradeType) {
        // The index comes from the button's event argument; out-of-range values are ignored.
        if (upgradeType < upgrades.Length && upgradeType >= 0) {
            upgrades[upgradeType].SelectNext();
            descriptionTextUI.text = upgrades[upgradeType].GetCurrentSelectionDescription();
        }
    }

    public void UIMoveLeft(int upgradeType) {
        if (upgradeType < upgrades.Length && upgradeType >= 0) {
            upgrades[upgradeType].SelectPrev();
            descriptionTextUI.text = upgrades[upgradeType].GetCurrentSelectionDescription();
        }
    }

    public void UIBuyButtonOnClick(int upgradeType) {
        if (upgradeType < upgrades.Length && upgradeType >= 0) {
            upgrades[upgradeType].ProcessPurchase();
        }
    }

    public void UIApplyButtonOnClick() {
        // Every group applies its own selection, and unowned selections are skipped inside
        // ApplyUpgrade.
        foreach (UpgradeGroup upgrade in upgrades) {
            upgrade.ApplyUpgrade();
        }

        PanelHandlerUI.instance.SwitchToPanel(UIPanelsEnum.MainMenu);
    }
    #endregion
}
