/*
 * Draws a button either through IMGUI or as a clickable 3D object, and on click calls a
 * parameterless public method that is named by strings and found through reflection. Awake
 * translates the label and can load per-language textures. The IMGUI path swaps the shared skin's
 * button backgrounds and content offset for this button, then restores them after drawing. The
 * mouse path instead swaps the renderer's material texture between the pressed and released
 * images. Invoke resolves the type, then calls the method statically or on that type's component
 * on targetObject, logging an error at whichever step fails.
 */
using System;
using System.Reflection;
using TMPro;
using UnityEngine;

[ExecuteInEditMode]
public class ClickInvoke : MonoBehaviour
{
    public bool drawGUI = true;
    public Texture2D btnOFF;
    public Texture2D btnON;
    public string localizedTextureName = string.Empty;
    public string text = string.Empty;
    /// <summary>
    /// Translated copy of text, set once in Awake, so later edits to text are not shown.
    /// </summary>
    private string _text;
    public string targetClass;
    public bool isStatic = true;
    public Transform targetObject;
    public string action;
    public float btnX = 100;
    public float btnY = 100;
    public float btnW = 400;
    public float btnH = 200;
    public int fontSize = 24;
    public GUISkin UIskin;
    public Vector2 contentOffset = Vector2.zero;
    TextMeshPro textMesh;
    Renderer buttonRenderer;

    public void Awake()
    {
        this._text = Localization.Translate(this.text);

        if(this.localizedTextureName != string.Empty)
        {
            // With localizedTextureName "play", the released image is loaded from "play_base_"
            // followed by the current language; Resources.Load returns null when no such asset
            // exists, replacing any inspector texture.
            this.btnOFF = Resources.Load<Texture2D>(this.localizedTextureName + "_base_" + Daemon.instance.language);
            this.btnON = Resources.Load<Texture2D>(this.localizedTextureName + "_press_" + Daemon.instance.language);
        }

        textMesh = GetComponentInChildren<TextMeshPro>();
        if (textMesh != null)
        {
            textMesh.text = _text;
        }
        buttonRenderer = GetComponent<Renderer>();
    }

    /// <summary>
    /// The mouse handlers act only when drawGUI is false, where the object's own collider and
    /// renderer form the button; Unity sends OnMouse events only to objects with a collider.
    /// </summary>
    void OnMouseDown()
    {
        if (!drawGUI)
        {
            this.SetTexture(btnON);
        }
    }

    void OnMouseEnter()
    {
    }

    /// <summary>
    /// Leaving the object restores the released look; OnMouseUpAsButton fires only when the release
    /// happens over the same collider that was pressed, so dragging off cancels the click.
    /// </summary>
    void OnMouseExit()
    {
        if (!drawGUI)
        {
            this.SetTexture(btnOFF);
        }
    }

    void OnMouseUpAsButton()
    {
        if (!drawGUI)
        {
            this.SetTexture(btnOFF);
            this.Invoke();
        }
    }

    private void SetTexture(Texture2D tex)
    {
        if (buttonRenderer != null)
        {
            // Renderer.material gives this renderer its own material instance, so objects sharing
            // the original material keep their texture.
            buttonRenderer.material.mainTexture = tex;
        }
    }

    private void OnGUI()
    {
        if (this.drawGUI)
        {
            GUI.skin = UIskin;
            BGUI.SizeFonts(UIskin, fontSize);
            // The skin is shared with all other IMGUI code, so each original value is saved before
            // being replaced and put back after the button draws.
            Texture2D og1 = GUI.skin.button.normal.background;
            if (btnOFF != null)
            {
                GUI.skin.button.normal.background = btnOFF;
            }
            Texture2D og2 = GUI.skin.button.active.background;
            if (btnON != null)
            {
                GUI.skin.button.active.background = btnON;
            }
            Vector2 ogOffset = GUI.skin.button.contentOffset;
            // The offset is multiplied by 768 divided by screen height, so (10, 0) becomes (5, 0)
            // on a 1536-pixel-high screen.
            GUI.skin.button.contentOffset = this.contentOffset * (768f / Screen.height);
            if (GUI.Button(BGUI.Normalize(new Rect(this.btnX, this.btnY, this.btnW, this.btnH)), this._text))
            {
                this.Invoke();
            }
            GUI.skin.button.contentOffset = ogOffset;
            GUI.skin.button.normal.background = og1;
            GUI.skin.button.active.background = og2;
        }
    }

    public void Invoke()
    {
        // FlattenHierarchy lets inherited public static methods be found; instance lookups use the
        // same flags with Instance instead of Static.
        BindingFlags reflectFlags = BindingFlags.Public | BindingFlags.FlattenHierarchy | (this.isStatic ? BindingFlags.Static : BindingFlags.Instance);

        // Type.GetType with an unqualified name searches only the executing assembly and mscorlib,
        // so types elsewhere need an assembly-qualified name.
        Type type = Type.GetType(targetClass);
        if (type != null)
        {
            // GetMethod by name alone throws AmbiguousMatchException when overloads exist, and the
            // empty argument array requires a method with no parameters.
            MethodInfo methodInfo = type.GetMethod(action, reflectFlags);
            if (methodInfo != null)
            {
                if (this.isStatic)
                {
                    methodInfo.Invoke(null, new object[0]);
                }
                else
                {
                    if (targetObject != null)
                    {
                        // The component is looked up by the same type name string on targetObject,
                        // and the method is invoked on it.
                        Component component = targetObject.GetComponent(targetClass);

                        if (component != null)
                        {
                            methodInfo.Invoke(component, new object[0]);
                        }
                        else Debug.LogError("Attempted to invoke nonstatic method " + action + " on " + targetClass + " but the component doesn't exist on the object supplied!");
                    }
                    else Debug.LogError("Attempted to invoke nonstatic method " + action + " on " + targetClass + " but no object was supplied!");
                }
            }
            else Debug.LogError("Attempted to invoke method " + action + " on " + targetClass + " but the method was not found!");
        }
        else Debug.LogError("Attempted to invoke method " + action + " on " + targetClass + " but the specified type was not found! UnityEngine types are unfortunately inaccessible.");
    }
}
