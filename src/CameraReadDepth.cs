/*
 * Makes the Camera on the same object render a depth texture once the scene starts.
 */
using UnityEngine;

public class CameraReadDepth : MonoBehaviour {
    Camera cam;
	// Use this for initialization
	void Start () {
        cam = GetComponent<Camera>();
        cam.depthTextureMode = DepthTextureMode.Depth;
	}
}
