/*
 * Each IMGUI pass draws one texture into a rect mapped through BGUI.Normalize, using the given
 * depth, scale mode and opacity. It tints GUI.color for the draw and restores it afterwards, so
 * later GUI draws are not faded.
 */
using System;
using UnityEngine;

[ExecuteInEditMode]
public class DrawTexture : MonoBehaviour
{
    public Rect drawArea;
    public Texture2D tex;
    public float opacity = 1.0f;
    public ScaleMode scaleMode;
    public int depth;

    public void Start()
    {
    }

    public void Update()
    {
    }

    public void OnGUI()
    {
        if (this.tex != null)
        {
            // Across scripts, GUI elements with lower depth values draw on top.
            GUI.depth = this.depth;
            Color ogColor = GUI.color;
            GUI.color = new Color(1, 1, 1, this.opacity);
            GUI.DrawTexture(BGUI.Normalize(this.drawArea), this.tex, this.scaleMode);
            GUI.color = ogColor;
        }
    }
}
