/*
 * Drives the main menu. Start sets the four button labels from translations. Each click handler
 * plays the shared button-click sound first, then either starts play through Daemon, switches
 * PanelHandlerUI to the level-select, upgrades or settings panel, or opens an external web page in
 * the system browser.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainMenuUI : MonoBehaviour {
    public Text playButtonTextUI;
    public Text levelSelectButtonTextUI;
    public Text upgradesButtonTextUI;
    public Text settingsButtonTextUI;

    void Start () {
        playButtonTextUI.text = Localization.Translate("_Play");
        upgradesButtonTextUI.text = Localization.Translate("_Upgrades");
        levelSelectButtonTextUI.text = Localization.Translate("_Level Select");
        settingsButtonTextUI.text = Localization.Translate("_Settings");
    }
        
    public void UIPlayButtonClick() {
        MonoBehaviourSingleton<SoundManager>.Instance.ButtonClick();
        // Play goes straight to Daemon rather than through a panel switch here.
        Daemon.PlayButtonClick();
    }

    public void UISelectLevelButtonClick() {
        MonoBehaviourSingleton<SoundManager>.Instance.ButtonClick();
        PanelHandlerUI.instance.SwitchToPanel(UIPanelsEnum.LevelSelect);
    }

    public void UIUpgradesButtonClick() {
        MonoBehaviourSingleton<SoundManager>.Instance.ButtonClick();
        PanelHandlerUI.instance.SwitchToPanel(UIPanelsEnum.Upgrades);
    }

    public void UISettingsButtonClick() {
        MonoBehaviourSingleton<SoundManager>.Instance.ButtonClick();
        PanelHandlerUI.instance.SwitchToPanel(UIPanelsEnum.Settings);
    }

    public void UIRateUsButtonClick() {
        MonoBehaviourSingleton<SoundManager>.Instance.ButtonClick();
        // This and the next two handlers leave the app for a web page; no panel changes.
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.quaveto.robosharkrampage");
    }

    public void UIFacebookButtonClick() {
        MonoBehaviourSingleton<SoundManager>.Instance.ButtonClick();
        Application.OpenURL("https://www.facebook.com/QuaveTo/");
    }

    public void UIQuaveToButtonClick() {
        MonoBehaviourSingleton<SoundManager>.Instance.ButtonClick();
        Application.OpenURL("https://www.QuaveTo.com/");
    }


}
