// Stand-in of the Unity engine (UnityEngine.Physics, RaycastHit, Collider, SphereCollider, Rigidbody): queries against sphere colliders.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public struct RaycastHit
    {
        public Collider collider;
        public Vector3 point;
        public float distance;
    }

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;

        /// <summary>
        /// Colliders other than SphereCollider never hit or overlap anything in this stub.
        /// </summary>
        internal virtual bool Raycast(Ray ray, out float distance)
        {
            distance = 0f;
            return false;
        }

        internal virtual bool Overlaps(Vector3 position, float radius)
        {
            return false;
        }
    }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;
        public Vector3 center;

        internal Vector3 WorldCenter => transform.TransformPoint(center);

        internal float WorldRadius
        {
            get
            {
                Vector3 s = transform.lossyScale;
                return radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z)));
            }
        }

        internal override bool Raycast(Ray ray, out float distance)
        {
            float r = WorldRadius;
            Vector3 offset = ray.origin - WorldCenter;
            float b = Vector3.Dot(offset, ray.direction);
            float discriminant = b * b - (offset.sqrMagnitude - r * r);
            distance = discriminant < 0f ? -1f : -b - (float)Math.Sqrt(discriminant);
            return distance >= 0f;
        }

        internal override bool Overlaps(Vector3 position, float radius)
        {
            float reach = radius + WorldRadius;
            return (WorldCenter - position).sqrMagnitude <= reach * reach;
        }
    }

    /// <summary>
    /// Holds settings only: nothing moves these bodies or applies gravity, unlike Unity's physics
    /// simulation.
    /// </summary>
    public class Rigidbody : Component
    {
        public bool useGravity = true;
        public bool isKinematic;
    }

    public static class Physics
    {
        internal static readonly List<Collider> colliders = new List<Collider>();

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = default;
            bool found = false;
            foreach (Collider c in colliders)
            {
                if (Usable(c, layerMask) && c.Raycast(ray, out float distance) && distance <= maxDistance && (!found || distance < hitInfo.distance))
                {
                    found = true;
                    Vector3 point = ray.GetPoint(distance);
                    hitInfo = new RaycastHit { collider = c, point = point, distance = distance };
                }
            }
            return found;
        }

        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask)
        {
            List<Collider> found = new List<Collider>();
            foreach (Collider c in colliders)
            {
                if (Usable(c, layerMask) && c.Overlaps(position, radius))
                {
                    found.Add(c);
                }
            }
            return found.ToArray();
        }

        static bool Usable(Collider c, int layerMask)
        {
            return !c.destroyed && c.enabled && (layerMask & (1 << c.gameObject.layer)) != 0 && c.gameObject.activeInHierarchy;
        }
    }
}
