/*
 * Keeps exactly one tracked menu panel visible at a time. Awake stores the component in a static
 * instance that every menu script uses, so it must exist before their click handlers run. Start
 * shows defaultPanel. SwitchToPanel maps a UIPanelsEnum value to its inspector-assigned panel
 * object, then the GameObject overload hides the current panel and activates the new one.
 */
using UnityEngine;

/// <summary>
/// None has no panel mapping and falls through to the default case in SwitchToPanel.
/// </summary>
public enum UIPanelsEnum {
    None,
    MainMenu,
    LevelSelect,
    Upgrades,
    Settings,
    Tutorial,
    Credits,
    Loading,
    GPLogin,
    GPFailed,
    GPRefused,
    GPAuth,
    Debug
}

public class PanelHandlerUI : MonoBehaviour {

    public UIPanelsEnum defaultPanel;

    public GameObject mainMenuPanel;
    public GameObject levelSelectPanel;
    public GameObject upgradesPanel;
    public GameObject settingsPanel;
    public GameObject tutorialPanel;
    public GameObject loadingPanel;
    public GameObject creditsPanel;
    public GameObject gpLoginPanel;
    public GameObject gpFailPanel;
    public GameObject gpRefusedPanel;
    public GameObject GPAuthPanel;
    public GameObject debugPanel;
    /// <summary>
    /// The one panel this handler last activated; null until the first switch.
    /// </summary>
    private GameObject currentPanel;
    private GameObject _savedCurrentPanel;


    #region Getters&Setters

    private static PanelHandlerUI myInstance = null;
    public static PanelHandlerUI instance {
        get { return myInstance;}
    }

    #endregion

    #region Unity stuff

    private void Awake() {
        // Set in Awake so other scripts can call instance from their own Start or later.
        myInstance = this;
    }

    void Start () {
        this.SwitchToPanel(defaultPanel);
    }

    void Update () {
        

    }

    #endregion

    #region Public functions



    /// <summary>
    /// None, or any value without a case, re-requests defaultPanel and logs a message. newPanel
    /// stays null there, so the call below is skipped. A mapped value whose field is unassigned
    /// also leaves newPanel null and changes nothing.
    /// </summary>
    public void SwitchToPanel(UIPanelsEnum panel) {
        GameObject newPanel = null;
        switch(panel) {
            case UIPanelsEnum.MainMenu:
                newPanel = mainMenuPanel;
                break;
            case UIPanelsEnum.LevelSelect: 
                newPanel = levelSelectPanel;
                break;
            case UIPanelsEnum.Upgrades: 
                newPanel = upgradesPanel;
                break;
            case UIPanelsEnum.Settings: 
                newPanel = settingsPanel;
                break;
            case UIPanelsEnum.Tutorial: 
                newPanel = tutorialPanel;
                break;
            case UIPanelsEnum.Credits:
                newPanel = creditsPanel;
                break;
            case UIPanelsEnum.Loading: 
                newPanel = loadingPanel;
                break;
            case UIPanelsEnum.GPLogin:
                newPanel = gpLoginPanel;
                break;
            case UIPanelsEnum.GPFailed:
                newPanel = gpFailPanel;
                break;
            case UIPanelsEnum.GPRefused:
                newPanel = gpRefusedPanel;
                break;
            case UIPanelsEnum.GPAuth:
                newPanel = GPAuthPanel;
                break;
            case UIPanelsEnum.Debug:
                newPanel = debugPanel;
                break;
            default:
                SwitchToPanel(defaultPanel);
                print("Not a valid panel. Loading default");
                break;
        }

        if(newPanel != null) {
            SwitchToPanel(newPanel);
        }
    }

    /// <summary>
    /// Asking for the panel already shown only logs a warning. Otherwise the previous panel is
    /// deactivated, but only if it is still active in the hierarchy, and the new one is activated
    /// and tracked.
    /// </summary>
    public void SwitchToPanel(GameObject panel) {
        if(currentPanel == panel){
            Debug.LogWarning("Target panel is current panel. Ignoring request");
            return;
        }

        if(currentPanel != null && currentPanel.activeInHierarchy){
            currentPanel.SetActive(false);
        }

        currentPanel = panel;
        currentPanel.SetActive(true);
    }


    #endregion
}
