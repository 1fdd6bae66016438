/*
 * Draws translated text, optionally over a background texture, into a rect mapped by
 * BGUI.Normalize. Font, alignment and size are written onto the shared skin's label style and stay
 * there for later labels. Only the text colour is restored after drawing.
 */
using System;
using UnityEngine;

[ExecuteInEditMode]
public class GUILabel : MonoBehaviour
{
    public Rect position = new Rect(256, 100, 512, 100);
    public int fontSize = 24;
    public TextAnchor alignment = TextAnchor.MiddleCenter;
    public Font font;
    public Color fontColor = Color.white;
    public Texture2D background;
    public string text = "ABCD1234";
    private string _text;

    public void Awake()
    {
        // Translated once here, so later changes to text are not shown.
        this._text = Localization.Translate(this.text);
    }

    public void OnGUI()
    {
        if (this.font != null)
        {
            GUI.skin.label.font = this.font;
        }
        if (this.background != null)
        {
            GUI.DrawTexture(BGUI.Normalize(this.position), this.background);
        }
        // Sizes the shared label style's font from fontSize before drawing.
        BGUI.SizeFont(GUI.skin.label, fontSize);
        GUI.skin.label.alignment = this.alignment;
        Color oldLabelColor = GUI.skin.label.normal.textColor;
        GUI.skin.label.normal.textColor = this.fontColor;
        GUI.Label(BGUI.Normalize(this.position), this._text);
        GUI.skin.label.normal.textColor = oldLabelColor;
    }
}
