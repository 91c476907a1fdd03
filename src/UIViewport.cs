using UnityEngine;

/// <summary>
/// Attaching this script to a camera will cause it to be sized and positioned to be constrained to the specified area.
/// </summary>

[ExecuteInEditMode]
[RequireComponent(typeof(Camera))]
[AddComponentMenu("NGUI/UI/Viewport Camera")]
public class UIViewport : MonoBehaviour
{
    public Camera sourceCamera;
    public Transform topLeft;
    public Transform bottomRight;
    public float fullSize = 1.0f;

    Camera mCam;

    void Start ()
    {
        // Falls back to the main camera only when no source camera is set in the inspector.
        mCam = camera;
        if (sourceCamera == null) sourceCamera = Camera.main;
    }

    /// <summary>
    /// Runs in LateUpdate so the corner transforms have already been moved this frame.
    /// </summary>
    void LateUpdate ()
    {
        if (topLeft != null && bottomRight != null)
        {
            // Calculate the four corners of the viewport in world space
            Vector3 corner0 = sourceCamera.WorldToScreenPoint(topLeft.position);
            // Screen y grows upward, so bottomRight gives the rect's y origin. Example: corners
            // (100,500) and (300,200) on a 1000x800 screen give rect (0.1, 0.25, 0.2, 0.375).
            Vector3 corner1 = sourceCamera.WorldToScreenPoint(bottomRight.position);

            // Calculate the viewport rectangle
            Rect rect = new Rect(
                corner0.x / Screen.width,
                corner1.y / Screen.height,
                (corner1.x - corner0.x) / Screen.width,
                (corner0.y - corner1.y) / Screen.height);

            // Calculate the necessary orthographic camera size
            float size = fullSize * rect.height;

            // Assign the properties
            if (rect != mCam.rect) mCam.rect = rect;
            // Properties are written only when they differ, so unchanged frames leave the camera
            // untouched.
            if (mCam.orthographicSize != size) mCam.orthographicSize = size;
        }
    }
}
