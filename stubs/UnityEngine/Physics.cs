// Stand-in for UnityEngine.Physics, Ray and RaycastHit: ray casts against scene colliders (not the Ignore Raycast layer) and trigger messages each fixed step.
using System.Collections.Generic;

namespace UnityEngine
{
    public struct Ray
    {
        public Vector3 origin;
        public Vector3 direction;

        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = direction.normalized;
        }
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public Vector3 normal;
        public float distance;
        public Vector2 textureCoord;
        public Collider collider;

        public Transform transform
        {
            // Unity gives the hit Rigidbody's transform when there is one; this stub always gives
            // the collider's own transform.
            get { return collider != null ? collider.transform : null; }
        }
    }

    public static class Physics
    {
        // Ray casts skip the Ignore Raycast layer, as Unity's default layer mask does.
        private const int IgnoreRaycastLayer = 2;
        private static HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();

        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            return Raycast(ray.origin, ray.direction, out hitInfo, float.PositiveInfinity);
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance)
        {
            RaycastHit hit;
            return Raycast(origin, direction, out hit, maxDistance);
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo)
        {
            return Raycast(origin, direction, out hitInfo, float.PositiveInfinity);
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            RaycastHit[] hits = Cast(origin, direction, maxDistance);
            hitInfo = hits.Length > 0 ? hits[0] : new RaycastHit();
            return hits.Length > 0;
        }

        public static RaycastHit[] RaycastAll(Ray ray)
        {
            return Cast(ray.origin, ray.direction, float.PositiveInfinity);
        }

        public static RaycastHit[] RaycastAll(Ray ray, float maxDistance)
        {
            return Cast(ray.origin, ray.direction, maxDistance);
        }

        public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction)
        {
            return Cast(origin, direction, float.PositiveInfinity);
        }

        private static RaycastHit[] Cast(Vector3 origin, Vector3 direction, float maxDistance)
        {
            List<RaycastHit> hits = new List<RaycastHit>();
            direction = direction.normalized;
            foreach (Collider c in Object.FindObjectsOfType<Collider>())
            {
                RaycastHit hit = new RaycastHit { collider = c };
                if (c.enabled && c.gameObject.layer != IgnoreRaycastLayer && c.GetShape().Ray(origin, direction, ref hit) && hit.distance <= maxDistance)
                {
                    hits.Add(hit);
                }
            }
            hits.Sort((a, b) => a.distance.CompareTo(b.distance));
            return hits.ToArray();
        }

        /// <summary>
        /// Unity sends trigger messages only when one of the two colliders has a Rigidbody or
        /// CharacterController; here any enabled trigger overlapping another collider on a
        /// different object is reported, with no such check.
        /// </summary>
        internal static void EngineFixedStep()
        {
            List<Collider> all = new List<Collider>();
            List<Shape> shapes = new List<Shape>();
            foreach (Collider c in Object.FindObjectsOfType<Collider>())
            {
                if (c.enabled)
                {
                    all.Add(c);
                    shapes.Add(c.GetShape());
                }
            }
            HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < all.Count; i++)
            {
                if (!all[i].isTrigger)
                {
                    continue;
                }
                for (int j = 0; j < all.Count; j++)
                {
                    if ((j > i || !all[j].isTrigger) && all[i].gameObject != all[j].gameObject && Shape.Overlap(shapes[i], shapes[j]))
                    {
                        now.Add(contacts.Contains((all[j], all[i])) ? (all[j], all[i]) : (all[i], all[j]));
                    }
                }
            }
            foreach ((Collider a, Collider b) in now)
            {
                Pair(a, b, contacts.Contains((a, b)) ? "OnTriggerStay" : "OnTriggerEnter");
            }
            foreach ((Collider a, Collider b) in contacts)
            {
                if (!now.Contains((a, b)))
                {
                    Pair(a, b, "OnTriggerExit");
                }
            }
            contacts = now;
        }

        private static void Pair(Collider a, Collider b, string message)
        {
            if (a != null && a.gameObject.activeInHierarchy)
            {
                a.gameObject.SendMessage(message, b, SendMessageOptions.DontRequireReceiver);
            }
            if (b != null && b.gameObject.activeInHierarchy)
            {
                b.gameObject.SendMessage(message, a, SendMessageOptions.DontRequireReceiver);
            }
        }
    }
}
