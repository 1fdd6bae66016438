/*
 * Shows a long text in an IMGUI scroll view that scrolls itself at scrollSpeed while nothing
 * touches the screen, and follows finger drags that began inside the area. Start can replace text
 * with a TextAsset loaded from Resources under source + "_" + language. Update moves the scroll
 * position, and OnGUI draws with it and stores any change the scroll view makes.
 */
using System;
using DG.Tweening;
using UnityEngine;

public class LabelScroller : MonoBehaviour
{
    public Rect scrollArea;
    public GUIStyle style;
    public string source = string.Empty;
    public string text = string.Empty;
    /// <summary>
    /// Scroll units per second, a tenth of the screen height by default.
    /// </summary>
    public float scrollSpeed = Screen.height * 0.1f;

    Vector2 scrollPos = Vector2.zero;
    private bool touchScroll = false;

    public void Start()
    {
        if (this.source != string.Empty)
        {
            TextAsset lvlAsset = Resources.Load<TextAsset>(this.source + "_" + Daemon.instance.language);
            this.text = lvlAsset.text;
        }
    }

    public void OnGUI()
    {
        // Text height is measured at the unnormalized width, then used for the content rect that
        // is normalized with the rest.
        float textHeight = style.CalcHeight(new GUIContent(this.text), scrollArea.width);
        this.scrollPos = GUI.BeginScrollView(BGUI.Normalize(scrollArea), this.scrollPos, BGUI.Normalize(new Rect(0, 0, scrollArea.width, textHeight)), GUIStyle.none, GUIStyle.none);
        GUI.Label(BGUI.Normalize(new Rect(0, 0, scrollArea.width, textHeight)), this.text, style);
        GUI.EndScrollView(false);
    }

    public void Update()
    {
        if (Input.touchCount > 0)
        {
            if (Input.touches[0].phase == TouchPhase.Began)
            {
                // scrollArea uses a 1024 by 768 reference, so x = 512 on a 1920-pixel-wide screen
                // maps to 960.
                Rect screenSpace = new Rect(scrollArea.x / 1024f * Screen.width, scrollArea.y / 768f * Screen.height, scrollArea.width / 1024f * Screen.width, scrollArea.height / 768f * Screen.height);
                if (screenSpace.Contains(new Vector2(Input.touches[0].position.x, Screen.height - Input.touches[0].position.y)))
                {
                    this.touchScroll = true;
                }
                else if (this.touchScroll)
                {
                    this.scrollPos = new Vector2(this.scrollPos.x, this.scrollPos.y + Input.touches[0].deltaPosition.y);
                }
            }
            else if(this.touchScroll)
            {
                // A drag adds the touch's movement since the last frame; moving the finger up
                // gives a positive delta and raises scrollPos.y.
                this.scrollPos = new Vector2(this.scrollPos.x, this.scrollPos.y + Input.touches[0].deltaPosition.y);
            }
        }
        else
        {
            // Lifting all fingers ends the drag and resumes automatic scrolling.
            this.touchScroll = false;
            this.scrollPos = new Vector2(this.scrollPos.x, this.scrollPos.y + this.scrollSpeed * Time.deltaTime);
        }
    }
}
