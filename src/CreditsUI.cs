/*
 * Fills the credits text, title and back button label from Localization when the screen starts,
 * and sends the panel handler back to the Settings panel on a back click.
 */
using UnityEngine;
using UnityEngine.UI;

public class CreditsUI : MonoBehaviour
{
    public Text creditsTextUI;
    public Text titleTextUI;
    public Text backButtonTextUI;

    // == MONO ==

    void Start()
    {
        creditsTextUI.text = Localization.GetTranslatedCredits();
        titleTextUI.text = Localization.Translate("_Credits");
        backButtonTextUI.text = Localization.Translate("_Back");
    }

    // == EVENTS ==

    //-----------------------------
    public void UIBackOnClick()
    {
        PanelHandlerUI.instance.SwitchToPanel(UIPanelsEnum.Settings);
    }
}
