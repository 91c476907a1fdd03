/*
 * Drives a stereo camera pair from the device gyroscope. Start enables the gyro and caches the
 * transform and an aspect ratio of twice the height over the width. Each LateUpdate, unless
 * Passive is set, copies the gyro attitude into the local rotation after converting it to the
 * engine's axes. When Basic is off, it also rebuilds both eye cameras' off-centre projection
 * matrices.
 */
using UnityEngine;

public class JayCombatCamera : MonoBehaviour {

    public Camera cameraleft;
    public Camera cameraright;
    public float zoom = 0.1f;
    public float znear = 0.1f;
    public float zfar = 10000.0f;
    public bool Basic = true;
    public bool Passive = true;



    /// <summary>
    /// Horizontal offset applied to the two eye frusta in opposite directions.
    /// </summary>
    float IPDCorrection;




    float aspectRatio;

    Transform objectTransform;

    Quaternion Rotation
    {
        get
        {
            return objectTransform.localRotation;
        }
        set
        {
            // Get gyro's rotation
            Quaternion rot = value;

            // We have to correct our rotation
            rot *= Quaternion.Euler(90, 0, 90); // Axis convertion

            // and convert from RHS to LHS
            rot = new Quaternion(rot.y, -rot.z, rot.x, -rot.w);

            rot = new Quaternion(rot.x, -rot.y, -rot.z, rot.w);

            // vertical flip
            rot *= Quaternion.Euler(0, 0, 180);

            // And finally, set the rotation
            objectTransform.localRotation = rot;
        }
    }

    void Start()
    {
        Input.gyro.enabled = true;

        objectTransform = transform;



        // Example: a 1920x1080 screen gives 1080 * 2 / 1920 = 1.125.
        aspectRatio = (Screen.height * 2.0f) / Screen.width;

    }

    public void Rotate()
    {
        Rotation = UnityEngine.Input.gyro.attitude;
    }

    void LateUpdate()
    {
        if (Passive == false)
        {
            if (Basic == false)
            {
                setIPDCorrection(IPDCorrection);

            }
            Rotate();
        }


    }

    /// <summary>
    /// Both frusta span ±zoom scaled by znear / 0.1, so the default znear of 0.1 leaves zoom as it
    /// is. The left frustum shifts by +correction, the right by -correction, and the vertical
    /// bounds are stretched by aspectRatio. Example: zoom 0.1, znear 0.1 and correction 0.01 give
    /// left-eye bounds of -0.09 to 0.11.
    /// </summary>
    void setIPDCorrection(float correction)
    {
        cameraleft.projectionMatrix = PerspectiveOffCenter(
                    (-zoom + correction) * (znear / 0.1f),
                    (zoom + correction) * (znear / 0.1f), 
                    -zoom * (znear / 0.1f) * aspectRatio,
                    zoom * (znear / 0.1f) * aspectRatio,
                    znear,
                    zfar);


        cameraright.projectionMatrix = PerspectiveOffCenter(
                    (-zoom - correction) * (znear / 0.1f),
                    (zoom - correction) * (znear / 0.1f), 
                    -zoom * (znear / 0.1f) * aspectRatio,
                    zoom * (znear / 0.1f) * aspectRatio,
                    znear,
                    zfar);
    }





    // From http://wiki.unity3d.com/index.php?title=OffCenterProjectionMatrix
    private static Matrix4x4 PerspectiveOffCenter(float left, float right,
                                                 float bottom, float top,
                                                 float near, float far)
    {
        // Off-centre perspective matrix. a and b shift the projection centre when the bounds are
        // asymmetric, and e copies -z into w for the perspective divide.
        float x = 2.0F * near / (right - left);
        float y = 2.0F * near / (top - bottom);
        float a = (right + left) / (right - left);
        float b = (top + bottom) / (top - bottom);
        float c = -(far + near) / (far - near);
        float d = -(2.0F * far * near) / (far - near);
        float e = -1.0F;
        Matrix4x4 m = new Matrix4x4();
        m[0, 0] = x;
        m[0, 1] = 0;
        m[0, 2] = a;
        m[0, 3] = 0;
        m[1, 0] = 0;
        m[1, 1] = y;
        m[1, 2] = b;
        m[1, 3] = 0;
        m[2, 0] = 0;
        m[2, 1] = 0;
        m[2, 2] = c;
        m[2, 3] = d;
        m[3, 0] = 0;
        m[3, 1] = 0;
        m[3, 2] = e;
        m[3, 3] = 0;
        return m;
    }
}
