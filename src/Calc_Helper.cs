/*
 * Turns a screen point into a world point by casting a ray from the main camera onto a plane,
 * either the world plane at depth z or one facing the camera z units ahead.
 */
using UnityEngine;

public class Calc_Helper : MonoBehaviour
{
    public static Vector2 GetWorldPositionOnPlane(Vector3 screenPosition, float z)
    {
        Ray ray = Camera.main.ScreenPointToRay(screenPosition);

        Plane xy = new Plane(Vector3.forward, new Vector3(0, 0, z));
        float distance;
        xy.Raycast(ray, out distance);

        // Returning a Vector2 here drops the hit point's z.
        return ray.GetPoint(distance);
    }
    public static Vector3 GetWorldPositionOnPlaneNormal(Vector3 screenPosition, float z)
    {
        Ray ray = Camera.main.ScreenPointToRay(screenPosition);

        Plane xy = new Plane(-Camera.main.transform.forward, Camera.main.transform.position + Camera.main.transform.forward * z);
        float distance;
        xy.Raycast(ray, out distance);

        return ray.GetPoint(distance);
    }
}
