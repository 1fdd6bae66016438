/*
 * Draws a horizontal slider, with an optional label above it, that writes its value into a public
 * float field picked by type and field name through reflection. Awake translates the label. Start
 * resolves the field once and reads its initial value; for instance fields it also finds the
 * component on targetObject. On failure it logs and leaves varField or targetComponent null. Each
 * OnGUI pass draws from the cached value and writes the result back every frame, not only on
 * change, so values set elsewhere are overwritten while the slider is shown.
 */
using System;
using System.Reflection;
using UnityEngine;

public class GUISlider : MonoBehaviour
{
    public string targetClass;
    public bool isStatic = true;
    public Transform targetObject;
    public string fieldName;
    public float min;
    public float max = 1f;
    public string label = string.Empty;
    public float fontSize = 24f;
    public Rect sliderPosition = new Rect(100, 200, 200, 25);
    public GUIStyle labelStyle;
    public GUIStyle sliderStyle;
    public GUIStyle thumbStyle;
    /// <summary>
    /// Cached copy of the field's value, shared between Start, which reads the field, and OnGUI,
    /// which feeds it to the slider.
    /// </summary>
    private float currentValue;
    private string _label;
    private FieldInfo varField;
    private Component targetComponent;

    public void Awake()
    {
        this._label = Localization.Translate(this.label);
    }

    public void Start()
    {
        // FlattenHierarchy lets inherited public static fields be found; instance lookups use
        // Instance instead of Static.
        BindingFlags reflectFlags = BindingFlags.Public | BindingFlags.FlattenHierarchy | (this.isStatic ? BindingFlags.Static : BindingFlags.Instance);

        // Type.GetType with an unqualified name searches only the executing assembly and mscorlib.
        Type type = Type.GetType(targetClass);
        if (type != null)
        {
            varField = type.GetField(fieldName, reflectFlags);
            if (varField != null)
            {
                if (this.isStatic)
                {
                    // The cast unboxes, so the field must be exactly float; an int or double field
                    // throws InvalidCastException.
                    this.currentValue = (float)varField.GetValue(null);
                }
                else if (targetObject != null)
                {
                    // The component is found by the same type name string, and it stays cached for
                    // OnGUI to write into.
                    targetComponent = targetObject.GetComponent(targetClass);

                    if (targetComponent != null)
                    {
                        this.currentValue = (float)varField.GetValue(targetComponent);
                    }
                    else Debug.LogError("Attempted to modify nonstatic field " + fieldName + " on " + targetClass + " but the component doesn't exist on the object supplied!");
                }
                else Debug.LogError("Attempted to modify nonstatic field " + fieldName + " on " + targetClass + " but no object was supplied!");
            }
            else Debug.LogError("Attempted to modify field " + fieldName + " on " + targetClass + " but the field was not found!");
        }
        else Debug.LogError("Attempted to modify field " + fieldName + " on " + targetClass + " but the specified type was not found! UnityEngine types are unfortunately inaccessible.");
    }

    public void OnGUI()
    {
        // An empty label gives the whole sliderPosition to the slider; otherwise the rect is split
        // into a label half and a slider half.
        if (this.label == string.Empty)
        {
            if (this.varField != null)
            {
                if (!this.isStatic && targetComponent != null)
                {
                    this.currentValue = GUI.HorizontalSlider(BGUI.Normalize(this.sliderPosition), this.currentValue, this.min, this.max, this.sliderStyle, this.thumbStyle);
                    varField.SetValue(targetComponent, this.currentValue);
                }
                else if (this.isStatic)
                {
                    this.currentValue = GUI.HorizontalSlider(BGUI.Normalize(this.sliderPosition), this.currentValue, this.min, this.max, this.sliderStyle, this.thumbStyle);
                    // A nonstatic target whose component lookup failed draws no slider.
                    varField.SetValue(null, this.currentValue);
                }
            }
        }
        else
        {
            // The default rect (100, 200, 200, 25) gives a label at (100, 200, 200, 12.5) and a
            // slider at (100, 212.5, 200, 12.5), both before BGUI.Normalize.
            Rect labelRect = new Rect(this.sliderPosition.x, this.sliderPosition.y, this.sliderPosition.width, this.sliderPosition.height * .5f);
            Rect sliderRect = new Rect(this.sliderPosition.x, this.sliderPosition.y + this.sliderPosition.height * .5f, this.sliderPosition.width, this.sliderPosition.height * .5f);
            // Label font scales from a 768-pixel-high reference: 24 on a 1080-pixel screen becomes
            // round(33.75) = 34.
            labelStyle.fontSize = (int)Mathf.Round(this.fontSize / 768f * Screen.height);
            GUI.Label(BGUI.Normalize(labelRect), this._label, this.labelStyle);
            if (this.varField != null)
            {
                if (!this.isStatic && this.targetComponent != null)
                {
                    this.currentValue = GUI.HorizontalSlider(BGUI.Normalize(sliderRect), this.currentValue, this.min, this.max, this.sliderStyle, this.thumbStyle);
                    varField.SetValue(targetComponent, this.currentValue);
                }
                else if (this.isStatic)
                {
                    this.currentValue = GUI.HorizontalSlider(BGUI.Normalize(sliderRect), this.currentValue, this.min, this.max, this.sliderStyle, this.thumbStyle);
                    varField.SetValue(null, this.currentValue);
                }
            }
        }
    }
}
