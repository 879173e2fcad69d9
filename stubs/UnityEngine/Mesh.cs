// Stand-in for UnityEngine.Mesh: holds normals and per-submesh triangle lists.
using System;

namespace UnityEngine
{
    public sealed class Mesh : Object
    {
        private int[][] triangles = { new int[0] };

        public Vector3[] normals { get; set; } = new Vector3[0];

        public int subMeshCount
        {
            get { return triangles.Length; }
            set { Array.Resize(ref triangles, value); }
        }

        public int[] GetTriangles(int submesh)
        {
            return (int[])(triangles[submesh] ?? new int[0]).Clone();
        }

        /// <summary>
        /// Unlike Unity, indices are not checked against any vertex count.
        /// </summary>
        public void SetTriangles(int[] triangles, int submesh)
        {
            this.triangles[submesh] = (int[])triangles.Clone();
        }
    }
}
