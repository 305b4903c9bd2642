/*
 * Fits this camera's viewport to the screen area between two world anchors, as seen by a source
 * camera (the main camera if unset), and scales its orthographic size by that area's height.
 */
using UnityEngine;

[RequireComponent(typeof(Camera))]
[AddComponentMenu("NGUI/UI/Viewport Camera")]
[ExecuteInEditMode]
public class UIViewport : MonoBehaviour
{
    public Camera sourceCamera;
    public Transform topLeft;
    public Transform bottomRight;
    public float fullSize = 1f;

    Camera mCam;

    void Start ()
    {
        mCam = camera;
        if (sourceCamera == null) sourceCamera = Camera.main;
    }

    void LateUpdate ()
    {
        if (topLeft != null && bottomRight != null)
        {
            Vector3 w0 = sourceCamera.WorldToScreenPoint(topLeft.position);
            Vector3 w1 = sourceCamera.WorldToScreenPoint(bottomRight.position);

            // Screen pixels become 0–1 viewport units, and y comes from bottomRight. For example,
            // anchors spanning half the screen height give a height of 0.5, so with fullSize 1 the
            // size is 0.5.
            Rect rect = new Rect(w0.x / Screen.width, w1.y / Screen.height, (w1.x - w0.x) / Screen.width, (w0.y - w1.y) / Screen.height);
            float orthoSize = fullSize * rect.height;

            if (rect != mCam.rect) mCam.rect = rect;
            if (mCam.orthographicSize != orthoSize) mCam.orthographicSize = orthoSize;
        }
    }
}
