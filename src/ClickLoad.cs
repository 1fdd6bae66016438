/*
 * Draws an IMGUI button that loads a level when clicked: by build index when lvlToLoad parses as
 * an integer, otherwise by scene name. Font size and the skin's button content offset are scaled
 * from a 768-pixel-high reference, and the offset is restored after drawing.
 */
using System;
using UnityEngine;

[ExecuteInEditMode]
public class ClickLoad : MonoBehaviour
{
    public Texture2D btnOFF;
    public Texture2D btnON;
    public string text = string.Empty;
    public string lvlToLoad;
    public int btnX = 100;
    public int btnY = 100;
    public int btnH = 200;
    public int btnW = 400;
    public float fontSize = 24f;
    public GUIStyle btnStyle;
    public Vector2 contentOffset = Vector2.zero;

    private void OnGUI()
    {
        int loadNum = 0;
        // Font size scales with screen height: 24 on a 1080-pixel-high screen gives 24 / 768 *
        // 1080 = 33.75, rounded to 34.
        this.btnStyle.fontSize = (int)Mathf.Round(this.fontSize / 768f * Screen.height);
        Vector2 ogOffset = GUI.skin.button.contentOffset;
        GUI.skin.button.contentOffset = this.contentOffset * (Screen.height / 768f);
        // "3" loads build index 3, while any text that is not an integer, such as a scene name, is
        // passed to LoadLevel as a name.
        if (int.TryParse(this.lvlToLoad, out loadNum))
        {
            if (GUI.Button(BGUI.Normalize(new Rect(this.btnX, this.btnY, this.btnW, this.btnH)), new GUIContent(this.text, this.btnOFF), this.btnStyle))
            {
                Application.LoadLevel(loadNum);
            }
        }
        else if (GUI.Button(BGUI.Normalize(new Rect(this.btnX, this.btnY, this.btnW, this.btnH)), new GUIContent(this.text, this.btnOFF), this.btnStyle))
        {
            Application.LoadLevel(this.lvlToLoad);
        }
        GUI.skin.button.contentOffset = ogOffset;
    }
}
