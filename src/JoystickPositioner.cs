/*
 * Places an on-screen joystick wherever the first touch begins outside a reserved zone, and hides
 * it again once no touches remain. It hides the texture by parking it at (-5000, -5000). After
 * every move, MoveToMatchGUITexture keeps the joystick aligned with its texture. onScreen allows
 * one placement per touch session.
 */
using System;
using UnityEngine;

[RequireComponent(typeof(Joystick))]
[RequireComponent(typeof(GUITexture))]
public class JoystickPositioner : MonoBehaviour
{
    public float side;
    [Tooltip("Area of the screen where the Fire buttons appear")]
    public Rect noControlZone;
    GUITexture guiTexture;
    Joystick joy;
    bool onScreen;

    public void Awake()
    {
        this.guiTexture = this.gameObject.GetComponent<GUITexture>();
        this.joy = this.gameObject.GetComponent<Joystick>();
        // side is given for a 768-pixel-high screen, so 100 becomes 140.625 on a 1080-pixel
        // screen.
        this.side = this.side / 768f * Screen.height;
        this.guiTexture.pixelInset = new Rect(-5000f, -5000f, this.side, this.side);
        // Converted once here; touch positions are compared after flipping y, since touches count
        // from the bottom and this zone from the top.
        this.noControlZone = BGUI.Normalize(this.noControlZone);
        this.onScreen = false;
    }

    public void Update()
    {
        if (!this.onScreen)
        {
            for (int i = 0; i < Input.touches.Length; i++)
            {
                Touch t = Input.touches[i];
                if (t.phase == TouchPhase.Began)
                {
                    if (!this.noControlZone.Contains(new Vector2(t.position.x, Screen.height - t.position.y)))
                    {
                        // The square is centred on the touch in bottom-left screen pixels, the
                        // space pixelInset uses, so no y flip is applied here.
                        this.guiTexture.pixelInset = new Rect(t.position.x - this.side / 2, t.position.y - this.side / 2, this.side, this.side);
                        this.joy.MoveToMatchGUITexture();
                        this.onScreen = true;
                        break;
                    }
                }
            }
        }
        else if (this.onScreen && Input.touchCount == 0)
        {
            // Parks the texture off-screen again and re-syncs the joystick so it no longer
            // responds at its old spot.
            this.guiTexture.pixelInset = new Rect(-5000f, -5000f, this.side, this.side);
            this.joy.MoveToMatchGUITexture();
            this.onScreen = false;
        }
    }
}
