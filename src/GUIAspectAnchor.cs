/*
 * Each LateUpdate rescales, and can move, this transform relative to its values at Start by the
 * ratio of the current screen aspect to a target aspect. The target is a static value shared by
 * every instance unless overrideGlobalAspect is set. With scaleToHeight the aspect is width over
 * height and x is adjusted; otherwise it is height over width and y is adjusted.
 */
using UnityEngine;

[ExecuteInEditMode]
public class GUIAspectAnchor : MonoBehaviour
{
    public bool overrideGlobalAspect;
    /// <summary>
    /// Static, so changing it affects every anchor that is not using overrideAspect.
    /// </summary>
    public static float globalTargetAspect = 16f / 9f;
    public ScaleMode scaleMode;
    public bool move;
    public float overrideAspect = 1;
    public bool scaleToHeight = true;
    private Vector3 initialScales;
    private Vector3 initialPosition;
    private float targetAspect;

    public float aspect
    {
        get
        {
            float _w = Screen.width;
            float _h = Screen.height;
            return this.scaleToHeight ? _w / _h : _h / _w;
        }
    }

    public float ratio
    {
        get
        {
            // A 4:3 screen against the 16:9 default target gives 1.333 / 1.778 = 0.75.
            return this.aspect / this.targetAspect;
        }
    }

    /// <summary>
    /// Later adjustments always start from these captured values, so the scaling does not compound
    /// from frame to frame.
    /// </summary>
    private void Start()
    {
        this.initialScales = transform.localScale;
        this.initialPosition = transform.localPosition;
    }

    private void LateUpdate()
    {
        this.targetAspect = this.overrideGlobalAspect ? this.overrideAspect : GUIAspectAnchor.globalTargetAspect;
        if (this.move)
        {
            Vector3 pos = this.initialPosition;
            if (this.scaleToHeight)
            {
                pos.x *= this.ratio;
            }
            else
            {
                pos.y *= this.ratio;
            }
            transform.localPosition = pos;
        }
        if (this.scaleMode == ScaleMode.MaintainRelativeSize)
        {
            // With a ratio of 0.75, MaintainRelativeSize enlarges the object by 1.333 and
            // MaintainPixelSize shrinks it to 0.75; MatchAspectRatio scales one axis only, and
            // None leaves the scale untouched.
            transform.localScale = this.initialScales / this.ratio;
        }
        if (this.scaleMode == ScaleMode.MaintainPixelSize)
        {
            transform.localScale = this.initialScales * this.ratio;
        }
        if (this.scaleMode == ScaleMode.MatchAspectRatio)
        {
            Vector3 scale = Vector3.one;
            if (this.scaleToHeight)
            {
                scale.x = this.ratio;
            }
            else
            {
                scale.y = this.ratio;
            }
            transform.localScale = Vector3.Scale(this.initialScales, scale);
        }
    }

    public enum ScaleMode
    {
        MatchAspectRatio,
        MaintainPixelSize,
        MaintainRelativeSize,
        None
    }
}
