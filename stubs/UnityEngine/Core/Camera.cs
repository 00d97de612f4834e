// Stand-in of the Unity engine (UnityEngine.Camera, DepthTextureMode): the perspective camera that turns screen points into rays.
using System;

namespace UnityEngine
{
    [Flags]
    public enum DepthTextureMode
    {
        Depth = 1
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;
        public Color backgroundColor = new Color(0.19f, 0.3f, 0.47f, 0f);
        public DepthTextureMode depthTextureMode;

        public static Camera main
        {
            get
            {
                foreach (GameObject go in PlayerLoop.gameObjects)
                {
                    if (!go.destroyed && go.tag == "MainCamera" && go.activeInHierarchy)
                    {
                        Camera camera = go.GetComponent<Camera>();
                        if (!(camera is null) && camera.enabled)
                        {
                            return camera;
                        }
                    }
                }
                return null;
            }
        }

        public Ray ScreenPointToRay(Vector3 position)
        {
            float tan = (float)Math.Tan(fieldOfView * 0.5 * Math.PI / 180.0);
            float aspect = (float)Screen.width / Screen.height;
            float x = (position.x / Screen.width * 2f - 1f) * tan * aspect;
            float y = (position.y / Screen.height * 2f - 1f) * tan;
            // Unlike Unity, whose ray starts on the near clipping plane, this ray starts at the
            // camera's own position.
            return new Ray(transform.position, transform.rotation * new Vector3(x, y, 1f));
        }
    }
}
