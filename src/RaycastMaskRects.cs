/*
 * Limits UI raycast hits on this element to a set of rectangles given in the RectTransform's local
 * space. Unity's canvas raycasting asks IsRaycastLocationValid whether a screen point may hit the
 * element. OnDrawGizmosSelected draws those rectangles in the editor so they can be placed.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(RectTransform))]
public class RaycastMaskRects : MonoBehaviour, ICanvasRaycastFilter 
{
    /// <summary>
    /// Local-space rectangles. A null or empty array lets the whole element receive hits.
    /// </summary>
    public Rect[] maskRects;

    Vector3[] tmpRect = new Vector3[4];

    public bool IsRaycastLocationValid(Vector2 sp, Camera eventCamera)
    {
        if (maskRects == null || maskRects.Length == 0) {
            return true;
        }
        RectTransform rectTransform = (RectTransform)transform;
        Vector2 localPos;
        // The screen point is converted into the same local space as maskRects so the two can be
        // compared directly.
        RectTransformUtility.ScreenPointToLocalPointInRectangle(rectTransform, sp, eventCamera, out localPos);
        for (int i = 0, count = maskRects.Length; i < count; i++) {
            // Any single rectangle containing the point is enough for a hit. Overlapping
            // rectangles act as a union.
            if (maskRects[i].Contains(localPos)) {
                return true;
            }
        }

        return false;
    }

    public void OnDrawGizmosSelected() {
        if (maskRects == null) {
            return;
        }
        
        Gizmos.color = new Color(1, 0, 0, 1);
        
        Transform trans = transform;
        for (int i = 0, count = maskRects.Length; i < count; i++) {
            float xMin = maskRects[i].x;
            float yMin = maskRects[i].y;
            float xMax = maskRects[i].xMax;
            float yMax = maskRects[i].yMax;

            // Create 4 points in the rectangle
            tmpRect[0] = new Vector3(xMin, yMin, 0);
            tmpRect[1] = new Vector3(xMin, yMax, 0);
            tmpRect[2] = new Vector3(xMax, yMax, 0);
            tmpRect[3] = new Vector3(xMax, yMin, 0);

            // Transform the rectangle points according to the origin
            for (int a = 0; a < 4; a++) {
                // Corners are moved into world space so the gizmo follows the object's position,
                // scale and rotation.
                tmpRect[a] = trans.TransformPoint(tmpRect[a]);
            }

            float
                _minX = float.MaxValue, _minY = float.MaxValue,
                _maxX = float.MinValue, _maxY = float.MinValue;

            // The gizmo is the axis-aligned bounds of the four transformed corners. For a rotated
            // object this box is larger than the rotated rectangle.
            for (int k = 0; k < 4; k++) {
                _minX = Mathf.Min(_minX, tmpRect[k].x);
                _minY = Mathf.Min(_minY, tmpRect[k].y);
                _maxX = Mathf.Max(_maxX, tmpRect[k].x);
                _maxY = Mathf.Max(_maxY, tmpRect[k].y);
            }

            Rect finalMaskRect = new Rect(_minX, _minY, _maxX - _minX, _maxY - _minY);
            Vector3 center = new Vector3(finalMaskRect.center.x, finalMaskRect.center.y, trans.position.z);
            // A thin depth of 0.1 lets a flat rectangle be drawn as a wire cube at the object's z.
            Vector3 size = new Vector3(finalMaskRect.width, finalMaskRect.height, 0.1f);

            Gizmos.DrawWireCube(center, size);
        }
    }
}
