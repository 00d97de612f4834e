/*
 * Copies the serialized depth texture mode onto the Camera on the same object, both on Awake and
 * whenever the Inspector value is edited.
 */
using UnityEngine;

public class CameraDepthTextureMode : MonoBehaviour
{
    [SerializeField]
    DepthTextureMode depthTextureMode;
    private void OnValidate()
    {
        SetCameraDepthTextureMode();
    }

    private void Awake()
    {
        SetCameraDepthTextureMode();
    }

    private void SetCameraDepthTextureMode()
    {
        GetComponent<Camera>().depthTextureMode = depthTextureMode;
    }
}
