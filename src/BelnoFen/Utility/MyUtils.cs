/*
 * Static helpers for time and ground-plane geometry: Unix seconds, squared distance on X and Z,
 * the nearest of a list of points, a point-in-polygon test and a signed heading angle. GetNear
 * builds on getDistanceXZ; all the geometry ignores height.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace BelnoFen.Utility
{
    public static class MyUtils
    {
        public static long getTimeSec()
        {
            // Whole seconds since the Unix epoch, in UTC.
            return DateTimeOffset.UtcNow.ToUnixTimeSeconds();
        }

        /// <summary>
        /// Squared distance on the ground plane.
        /// </summary>
        public static float getDistanceXZ(Vector3 a, Vector3 b)
        {
            // Height is ignored and no root is taken: (0,5,0) and (3,0,4) give 25, not 5;
            // comparing squares orders points the same as distances.
            float dx = a.x - b.x;
            float dz = a.z - b.z;
            return dx * dx + dz * dz;
        }

        /// <summary>
        /// Returns the list entry nearest on the ground plane, the first one on ties, or point
        /// itself when the list is empty.
        /// </summary>
        public static Vector3 GetNear(Vector3 point, List<Vector3> points)
        {
            Vector3 res = point;
            float min = float.MaxValue;
            foreach (Vector3 p in points)
            {
                float dist = getDistanceXZ(point, p);
                if (dist < min)
                {
                    min = dist;
                    res = p;
                }
            }
            return res;
        }

        /// <summary>
        /// Even-odd ray test on X and Z: a ray from the point toward +x flips inside at each edge
        /// it crosses. Square (0,0),(2,0),(2,2),(0,2) with point (1,1): only the edge at x = 2 lies
        /// ahead, one flip, so inside.
        /// </summary>
        public static bool PointInPoligon(Vector3 point, Vector3[] polygon)
        {
            bool inside = false;
            // j trails i, so the first pass tests the closing edge from the last vertex to the
            // first; an empty array returns false.
            for (int i = 0, j = polygon.Length - 1; i < polygon.Length; j = i++)
            {
                Vector3 a = polygon[i];
                Vector3 b = polygon[j];
                // The z test runs first and short-circuits, so the division only runs when a.z
                // differs from b.z.
                if ((a.z > point.z) != (b.z > point.z) && point.x < (b.x - a.x) * (point.z - a.z) / (b.z - a.z) + a.x)
                {
                    inside = !inside;
                }
            }
            return inside;
        }

        /// <summary>
        /// Signed angle in degrees from one direction to another, seen from above.
        /// </summary>
        public static float AngleAroundAxisZ(Vector3 from, Vector3 to)
        {
            // Atan2(x, z) measures heading from +z toward +x; DeltaAngle keeps the result within
            // -180..180: from (0,0,1) to (1,0,0) gives 90.
            return Mathf.DeltaAngle(Mathf.Atan2(from.x, from.z) * Mathf.Rad2Deg, Mathf.Atan2(to.x, to.z) * Mathf.Rad2Deg);
        }
    }
}
