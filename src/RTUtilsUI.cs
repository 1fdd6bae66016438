/*
 * Static copies of the rect helpers in LevelSelectUI, callable without an instance.
 * UpgradeGroup.ScrollTo uses CalculateDistanceBetweenRectTransforms to align a tile with its
 * scroll view. The drawing helpers visualize a world-space rect as gizmo spheres or timed debug
 * lines.
 */
using UnityEngine;

public class RTUtilsUI : MonoBehaviour {
    /// <summary>
    /// Corners come back bottom-left, top-left, top-right, bottom-right, so [0] gives the minima,
    /// [2] xMax and [1] yMax. This assumes no rotation.
    /// </summary>
    public static Rect CalculateWorldRect(RectTransform bTransform) {

        Vector3[] bPoints = new Vector3[4];

        bTransform.GetWorldCorners(bPoints);

        Rect BWorldRect = new Rect(0, 0, 1, 1);
        BWorldRect.xMin = bPoints[0].x;
        BWorldRect.xMax = bPoints[2].x;
        BWorldRect.yMin = bPoints[0].y;
        BWorldRect.yMax = bPoints[1].y;

        return BWorldRect;
    }


    /// <summary>
    /// Radius-3 corner spheres: red bottom-left, green bottom-right, blue top-left, yellow
    /// top-right. They only render from a gizmo-drawing callback.
    /// </summary>
    private void DrawCorners(Rect rect) {
        Gizmos.color = Color.red;
        Gizmos.DrawSphere(new Vector3(rect.xMin, rect.yMin), 3);
        Gizmos.color = Color.green;
        Gizmos.DrawSphere(new Vector3(rect.xMax, rect.yMin), 3);
        Gizmos.color = Color.blue;
        Gizmos.DrawSphere(new Vector3(rect.xMin, rect.yMax), 3);
        Gizmos.color = Color.yellow;
        Gizmos.DrawSphere(new Vector3(rect.xMax, rect.yMax), 3);
    }

    void OnDrawGizmos() {

    }

    /// <summary>
    /// Four Debug.DrawLine edges that stay visible in the Scene view for duration seconds.
    /// </summary>
    public static void DrawRectangle(Rect rect, Color color, float duration) {
        Vector3 bl = new Vector3(rect.xMin, rect.yMin);
        Vector3 br = new Vector3(rect.xMax, rect.yMin);
        Vector3 tl = new Vector3(rect.xMin, rect.yMax);
        Vector3 tr = new Vector3(rect.xMax, rect.yMax);

        Debug.DrawLine(bl, br, color, duration);
        Debug.DrawLine(bl, tl, color, duration);
        Debug.DrawLine(tl, tr, color, duration);
        Debug.DrawLine(br, tr, color, duration);

    }

    /// <summary>
    /// Returns a's local bottom-left minus b's world bottom-left expressed in a's space. Adding the
    /// x part to a content's anchored x lines b's left edge up with a's.
    /// </summary>
    public static Vector2 CalculateDistanceBetweenRectTransforms(RectTransform a, RectTransform b) {

        Rect bWorldRect = RTUtilsUI.CalculateWorldRect(b);
        Vector3 convPos = a.InverseTransformPoint(bWorldRect.position);

        return new Vector2(a.rect.xMin - convPos.x, a.rect.yMin - convPos.y);
    }
}
