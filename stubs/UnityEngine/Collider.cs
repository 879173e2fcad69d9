// Stand-in for UnityEngine.Collider, BoxCollider, SphereCollider and MeshCollider: oriented boxes and spheres in world space.
namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;

        internal virtual Vector3 LocalCenter { get { return Vector3.zero; } }
        internal virtual Vector3 LocalSize { get { return Vector3.one; } }

        internal Shape GetShape()
        {
            Transform t = transform;
            Vector3 s = t.lossyScale;
            Vector3 size = Vector3.Scale(LocalSize, s);
            Shape r = new Shape();
            r.rot = t.rotation;
            r.center = t.position + r.rot * Vector3.Scale(LocalCenter, s);
            r.half = new Vector3(Mathf.Abs(size.x), Mathf.Abs(size.y), Mathf.Abs(size.z)) * 0.5f;
            if (this is SphereCollider sc)
            {
                r.sphere = true;
                r.radius = sc.radius * Mathf.Max(Mathf.Abs(s.x), Mathf.Max(Mathf.Abs(s.y), Mathf.Abs(s.z)));
            }
            return r;
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;

        internal override Vector3 LocalCenter { get { return center; } }
        internal override Vector3 LocalSize { get { return size; } }
    }

    public class SphereCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f;

        internal override Vector3 LocalCenter { get { return center; } }
    }

    /// <summary>
    /// The mesh is ignored here: a MeshCollider acts as a unit box around the object's origin,
    /// scaled by the transform, whereas Unity collides against the mesh's triangles.
    /// </summary>
    public class MeshCollider : Collider
    {
        public Mesh sharedMesh;
    }

    internal struct Shape
    {
        public Vector3 center, half;
        public Quaternion rot;
        public float radius;
        public bool sphere;

        private Vector3 Local(Vector3 v)
        {
            return Quaternion.Inverse(rot) * v;
        }

        private Vector3 Extents()
        {
            if (sphere)
            {
                return Vector3.one * radius;
            }
            Vector3 e = Vector3.zero;
            for (int i = 0; i < 3; i++)
            {
                Vector3 axis = Vector3.zero;
                axis[i] = half[i];
                axis = rot * axis;
                e += new Vector3(Mathf.Abs(axis.x), Mathf.Abs(axis.y), Mathf.Abs(axis.z));
            }
            return e;
        }

        public static bool Overlap(Shape a, Shape b)
        {
            if (a.sphere && b.sphere)
            {
                return (a.center - b.center).sqrMagnitude <= (a.radius + b.radius) * (a.radius + b.radius);
            }
            if (a.sphere || b.sphere)
            {
                Shape s = a.sphere ? a : b, box = a.sphere ? b : a;
                Vector3 p = box.Local(s.center - box.center), q = p;
                for (int i = 0; i < 3; i++)
                {
                    q[i] = Mathf.Clamp(p[i], -box.half[i], box.half[i]);
                }
                return (p - q).sqrMagnitude <= s.radius * s.radius;
            }
            // Two boxes are tested by their world-axis bounding boxes, so rotated boxes can report
            // an overlap where Unity's exact test reports none.
            Vector3 ea = a.Extents(), eb = b.Extents();
            for (int i = 0; i < 3; i++)
            {
                if (Mathf.Abs(a.center[i] - b.center[i]) > ea[i] + eb[i])
                {
                    return false;
                }
            }
            return true;
        }

        public bool Ray(Vector3 origin, Vector3 dir, ref RaycastHit hit)
        {
            if (sphere)
            {
                Vector3 oc = origin - center;
                float b = Vector3.Dot(oc, dir), c = oc.sqrMagnitude - radius * radius, disc = b * b - c;
                if (c <= 0f || b > 0f || disc < 0f)
                {
                    return false;
                }
                hit.distance = -b - Mathf.Sqrt(disc);
                hit.point = origin + dir * hit.distance;
                hit.normal = (hit.point - center).normalized;
                return true;
            }
            Vector3 o = Local(origin - center), d = Local(dir);
            float tmin = float.NegativeInfinity, tmax = float.PositiveInfinity, sign = 0f;
            int axis = 0;
            for (int i = 0; i < 3; i++)
            {
                if (Mathf.Abs(d[i]) < 1e-8f)
                {
                    if (Mathf.Abs(o[i]) > half[i])
                    {
                        return false;
                    }
                    continue;
                }
                float t1 = (-half[i] - o[i]) / d[i], t2 = (half[i] - o[i]) / d[i];
                if (t1 > t2)
                {
                    float t = t1;
                    t1 = t2;
                    t2 = t;
                }
                if (t1 > tmin)
                {
                    tmin = t1;
                    axis = i;
                    sign = -Mathf.Sign(d[i]);
                }
                tmax = Mathf.Min(tmax, t2);
            }
            if (tmin < 0f || tmin > tmax)
            {
                return false;
            }
            Vector3 n = Vector3.zero, p = o + d * tmin;
            n[axis] = sign;
            hit.distance = tmin;
            hit.point = origin + dir * tmin;
            hit.normal = rot * n;
            // Unity sets textureCoord only for MeshCollider hits and leaves it zero for other
            // colliders; here a box hit gets coordinates from its local x and z position.
            hit.textureCoord = new Vector2(p.x / (2f * half.x) + 0.5f, p.z / (2f * half.z) + 0.5f);
            return true;
        }
    }
}
