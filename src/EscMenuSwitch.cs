/*
 * When Escape is pressed, quits the application if switchTo is None; otherwise it asks the panel
 * handler to show that panel.
 */
using DoozyUI;
using UnityEngine;

public class EscMenuSwitch : MonoBehaviour
{
    public UIPanelsEnum switchTo;

    public void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (switchTo == UIPanelsEnum.None)
            {
                Application.Quit();
            }
            else
            {
                PanelHandlerUI.instance.SwitchToPanel(switchTo);
            }
        }
    }
}
