// Stand-in for the Unity engine's physics: boxes that fall, overlap and are cast against; no
// collision response.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    // A box of size centred on the transform.
    public class Collider : Component
    {
        public Vector3 size = new Vector3(1, 1, 1);
        public bool isTrigger;
        public Bounds bounds => new Bounds { center = transform.position, extents = size * 0.5f };
    }

    public struct Bounds
    {
        public Vector3 center, extents;
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public bool isKinematic;
    }

    public class Collision
    {
        public GameObject gameObject;
    }

    public struct RaycastHit
    {
        public float distance;
    }

    public static class Physics
    {
        static HashSet<(Collider, Collider)> touching = new();

        // Moves the bodies, then sends the enter messages of each pair that begins to overlap.
        internal static void Step()
        {
            foreach (var body in Object.FindObjectsOfType<Rigidbody>().Where(r => !r.isKinematic))
            {
                body.velocity.y -= 9.81f * Time.deltaTime;
                body.transform.position += body.velocity * Time.deltaTime;
            }
            var colliders = Object.FindObjectsOfType<Collider>();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < colliders.Length; i++)
            {
                for (int j = i + 1; j < colliders.Length; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    if ((a.GetComponent<Rigidbody>() ?? b.GetComponent<Rigidbody>()) != null && Overlap(a.bounds, b.bounds))
                    {
                        now.Add((a, b));
                    }
                }
            }
            // Only enter messages are sent; Unity also sends stay and exit messages, which never
            // arrive here.
            var entered = now.Where(pair => !touching.Contains(pair)).ToList();
            touching = now;
            foreach (var (a, b) in entered)
            {
                if (a.isTrigger || b.isTrigger)
                {
                    a.gameObject.Message("OnTriggerEnter", b);
                    b.gameObject.Message("OnTriggerEnter", a);
                }
                else
                {
                    a.gameObject.Message("OnCollisionEnter", new Collision { gameObject = b.gameObject });
                    b.gameObject.Message("OnCollisionEnter", new Collision { gameObject = a.gameObject });
                }
            }
        }

        static bool Overlap(Bounds a, Bounds b)
        {
            var d = a.center - b.center;
            return Math.Abs(d.x) < a.extents.x + b.extents.x && Math.Abs(d.y) < a.extents.y + b.extents.y && Math.Abs(d.z) < a.extents.z + b.extents.z;
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance, int layerMask)
        {
            return SphereCast(origin, 0, direction, out _, maxDistance, layerMask);
        }

        // The nearest box, grown by the radius, on a layer in the mask that the ray enters within
        // maxDistance; a box that holds the origin is not hit.
        public static bool SphereCast(Vector3 origin, float radius, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            float nearest = float.MaxValue;
            foreach (var c in Object.FindObjectsOfType<Collider>().Where(c => (1 << c.gameObject.layer & layerMask) != 0))
            {
                float enter = float.MinValue, exit = float.MaxValue;
                for (int axis = 0; axis < 3; axis++)
                {
                    // The box is grown by the radius on each axis, so its corners stay square,
                    // where Unity sweeps a real sphere with rounded reach.
                    float low = c.bounds.center[axis] - c.bounds.extents[axis] - radius - origin[axis];
                    float high = low + 2 * (c.bounds.extents[axis] + radius);
                    if (direction[axis] == 0)
                    {
                        enter = low > 0 || high < 0 ? float.MaxValue : enter;
                        continue;
                    }
                    float t1 = low / direction[axis], t2 = high / direction[axis];
                    enter = Math.Max(enter, Math.Min(t1, t2));
                    exit = Math.Min(exit, Math.Max(t1, t2));
                }
                if (enter >= 0 && enter <= exit && enter <= maxDistance)
                {
                    nearest = Math.Min(nearest, enter);
                }
            }
            hitInfo = new RaycastHit { distance = nearest == float.MaxValue ? 0 : nearest };
            return nearest != float.MaxValue;
        }
    }
}
