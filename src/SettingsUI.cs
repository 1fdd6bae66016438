/*
 * Drives the settings panel. Start fills the labels with translations and loads both sliders from
 * the static Daemon.volume and Daemon.sensitivity. The two change handlers write slider values
 * straight back to those statics. The button handlers switch PanelHandlerUI to the main menu,
 * credits or tutorial panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class SettingsUI : MonoBehaviour {
    public Text settingsTitleTextUI;
    public Text creditsButtonTextUI;
    public Text backButtonTextUI;
    public Text volumeTextUI;
    public Text sensitivityTextUI;
    public Text tutorialTextUI;
    public Slider volumeSlider;
    public Slider joystickSensSlider;

    void Start () {
        settingsTitleTextUI.text = Localization.Translate("_Settings");
        volumeTextUI.text = Localization.Translate("_Volume");
        sensitivityTextUI.text = Localization.Translate("_Joystick Sensitivity");
        creditsButtonTextUI.text = Localization.Translate("_Credits");
        backButtonTextUI.text = Localization.Translate("_Back");
        tutorialTextUI.text = Localization.Translate("_Tutorial");
        // Sliders start from the stored values rather than their inspector defaults.
        volumeSlider.value = Daemon.volume;
        joystickSensSlider.value = Daemon.sensitivity;
	}

    void Update () {

    }

    public void UIVolumeOnValueChange() {
        // Writes on every change, so the value applies while dragging.
        Daemon.volume = volumeSlider.value;
    }

    public void UIJoystickValueOnChange() {
        Daemon.sensitivity = joystickSensSlider.value;
    }

    public void UIBackButtonOnClick() {
        PanelHandlerUI.instance.SwitchToPanel(UIPanelsEnum.MainMenu);
    }

    public void UICreditsButtonOnClick() {
        PanelHandlerUI.instance.SwitchToPanel(UIPanelsEnum.Credits);
    }

    public void UITutorialButtonOnClick() {
        PanelHandlerUI.instance.SwitchToPanel(UIPanelsEnum.Tutorial);
    }
}
