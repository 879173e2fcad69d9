// Stand-in for UnityEngine's NavMesh, NavMeshAgent, NavMeshHit and NavMeshPath: flat ground, straight paths walked at the agent's speed, stopping just inside the stopping distance.
namespace UnityEngine
{
    public static class NavMesh
    {
        /// <summary>
        /// Always succeeds at the source position, ignoring maxDistance and areaMask; Unity returns
        /// false when no NavMesh lies within range.
        /// </summary>
        public static bool SamplePosition(Vector3 sourcePosition, out NavMeshHit hit, float maxDistance, int areaMask)
        {
            hit = new NavMeshHit { position = sourcePosition };
            return true;
        }
    }

    public struct NavMeshHit
    {
        public Vector3 position;
    }

    public sealed class NavMeshPath
    {
        public Vector3[] corners = new Vector3[0];
    }

    public sealed class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
        public float stoppingDistance;
        private Vector3[] corners;
        private int next;
        private bool stopped;

        public bool isOnNavMesh
        {
            get { return enabled && gameObject.activeInHierarchy; }
        }

        public bool hasPath
        {
            get { return corners != null; }
        }

        public float remainingDistance
        {
            get
            {
                float left = 0f;
                Vector3 p = transform.position;
                for (int i = next; corners != null && i < corners.Length; i++)
                {
                    Vector3 c = Flat(corners[i], p.y);
                    left += Vector3.Distance(p, c);
                    p = c;
                }
                return left;
            }
        }

        /// <summary>
        /// Always gives a straight two-corner path and true, whereas Unity plans around the NavMesh
        /// and can fail or give a partial path.
        /// </summary>
        public bool CalculatePath(Vector3 targetPosition, NavMeshPath path)
        {
            path.corners = new[] { transform.position, targetPosition };
            return true;
        }

        public bool SetPath(NavMeshPath path)
        {
            if (path == null)
            {
                return false;
            }
            corners = path.corners;
            next = 1;
            return true;
        }

        public void ResetPath()
        {
            corners = null;
        }

        public void Stop()
        {
            stopped = true;
        }

        public void Resume()
        {
            stopped = false;
        }

        private static Vector3 Flat(Vector3 v, float y)
        {
            return new Vector3(v.x, y, v.z);
        }

        /// <summary>
        /// Moves at full speed at once and snaps rotation toward each corner; Unity's acceleration,
        /// angularSpeed and avoidance play no part here.
        /// </summary>
        private void Update()
        {
            if (stopped || corners == null)
            {
                return;
            }
            Vector3 p = transform.position;
            float step = speed * Time.deltaTime;
            while (corners != null)
            {
                if (next >= corners.Length)
                {
                    corners = null;
                    break;
                }
                Vector3 to = Flat(corners[next], p.y) - p;
                float d = to.magnitude - (next == corners.Length - 1 ? stoppingDistance * 0.99f : 0f);
                if (to.sqrMagnitude > 1e-6f)
                {
                    transform.rotation = Quaternion.LookRotation(to);
                }
                p += to.normalized * Mathf.Clamp(d, 0f, step);
                if (d > step)
                {
                    break;
                }
                step -= Mathf.Max(d, 0f);
                next++;
            }
            transform.position = p;
        }
    }
}
