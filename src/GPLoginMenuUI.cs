/*
 * Localizes the texts of the GPG sign-in menu on Start, giving every OK button the same translated
 * label. The sign-in button plays its own sound before asking Daemon to sign in, and the OK button
 * plays the usual click and tells Daemon to go on to load the level.
 */
using UnityEngine;
using UnityEngine.UI;

public class GPLoginMenuUI : MonoBehaviour
{
    public Text signinTextUI;
    public Text refusedTextUI;
    public Text failedTextUI;
    public Text authTextUI;
    public Text skipButtonTextUI;
    public Text[] okButtonTextUI;

    // == MONO ==

    void Start()
    {
        signinTextUI.text = Localization.Translate("_GPG Prompt");
        refusedTextUI.text = Localization.Translate("_GPG Refuse");
        failedTextUI.text = Localization.Translate("_GPG Fail");
        authTextUI.text = Localization.Translate("_GPG Auth");
        var ok = Localization.Translate("_Ok");
        foreach (var o in okButtonTextUI)
        {
            o.text = ok;
        }
        skipButtonTextUI.text = Localization.Translate("_Skip");
    }

    // == EVENTS ==

    //-----------------------------
    public void UISignInButtonOnClick()
    {
        MonoBehaviourSingleton<SoundManager>.Instance.ButtonClickGPGSoundSign();
        Daemon.DoGPGSignIn();
    }

    // -----------------------------
    public void UIOkButtonOnClick()
    {
        MonoBehaviourSingleton<SoundManager>.Instance.ButtonClick();
        Daemon.ProceedToLoadLevel();
    }
}
