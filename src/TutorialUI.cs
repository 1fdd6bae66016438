/*
 * Fills the tutorial panel's labels from translations at start. Its back button returns to the
 * settings panel, the panel the tutorial is opened from.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class TutorialUI : MonoBehaviour {

    public Text backButtonTextUI;
    public Text petTextUI;
    public Text healthTextUI;
    public Text weaponTextUI;
    public Text enemiesTextUI;
    public Text moveTextUI;
    public Text pointsTextUI;

    private MainMenuUI mainMenu;
    private List<LevelPVElem> pvItems;

    void Start () {
        petTextUI.text = Localization.Translate("_Pet");
        healthTextUI.text = Localization.Translate("_Health");
        weaponTextUI.text = Localization.Translate("_Weapon");
        enemiesTextUI.text = Localization.Translate("_Enemies");
        moveTextUI.text = Localization.Translate("_Move");
        pointsTextUI.text = Localization.Translate("_Points");
        backButtonTextUI.text = Localization.Translate("_Back");
    }


    public void BackUI() {
        // Goes back to Settings rather than the main menu.
        PanelHandlerUI.instance.SwitchToPanel(UIPanelsEnum.Settings);
    }
}
