/*
 * Tracks the per-frame movement of the first touch and exposes it through static members for other
 * scripts. Awake caps the frame rate, stores the screen size and aspect ratio in statics, and
 * moves the main camera on taller screens; the static helpers read those values, so Awake must run
 * before they are used.
 */
using UnityEngine;

public class Manager_PlayerInput : MonoBehaviour
{
    public Vector3 _previousMouse;
    public static Vector3 _mouseDelta;
    public static float _globalAddZ;

    static float screenX;
    static float screenY;
    static float screenRatio;

    static float anglefullSize = 360f;

    Vector2 _previousVec;
    float _previousAngle;

    private void Awake()
    {
        Application.targetFrameRate = 60;
        screenX = Screen.width;
        screenY = Screen.height;
        screenRatio = (float)Screen.height / Screen.width;
        AdaptCameraZ();
        Debug.Log(string.Format("ScreenSize is {0}, ScreenRatio is {1}", screenX, screenRatio));
    }

    private void AdaptCameraZ()
    {
        // A ratio of 1.77 or lower adds nothing, 2.16 or higher moves the camera by -0.5 on z, and
        // a ratio halfway between, 1.965, gives -0.25.
        float addZ = _globalAddZ = Mathf.InverseLerp(1.77f, 2.16f, screenRatio) * -0.5f;
        GameObject cameraObject = Camera.main.gameObject;
        cameraObject.transform.localPosition = cameraObject.transform.localPosition + new Vector3(0f, 0f, addZ);
    }

    private void Update()
    {
        if (Input.touchCount > 0)
        {
            if (Input.GetTouch(0).phase == TouchPhase.Began)
            {
                _mouseDelta = Vector3.zero;
                _previousMouse = Input.GetTouch(0).position;
            }
            else if (Input.GetTouch(0).phase == TouchPhase.Moved || Input.GetTouch(0).phase == TouchPhase.Stationary)
            {
                _mouseDelta = (Vector3)Input.GetTouch(0).position - _previousMouse;
                _previousMouse = Input.GetTouch(0).position;
            }
            else if (Input.GetTouch(0).phase == TouchPhase.Ended)
            {
                _mouseDelta = Vector3.zero;
            }
        }
        else
        {
            _mouseDelta = Vector3.zero;
        }
    }

    /// <summary>
    /// Converts the pixel delta to degrees of a full screen width and clamps it to ±9: on a
    /// 1080-wide screen, 27 pixels to the right gives 9, and y is negated.
    /// </summary>
    public static Vector3 DeltaOn360Clamped()
    {
        return new Vector3(
            Mathf.Clamp(_mouseDelta.x * (anglefullSize / screenX), -9f, 9f),
            -Mathf.Clamp(_mouseDelta.y * (anglefullSize / screenX), -9f, 9f),
            0f);
    }

    public static float DeltaAngular()
    {
        float clampedSpeed = Mathf.Clamp(0, 5, 30);
        float multiplier = Mathf.InverseLerp(5f, 30f, clampedSpeed) * 5.5f + 1.3f;
        return Mathf.Clamp(0f * multiplier, -9f, 9f);
    }
}
