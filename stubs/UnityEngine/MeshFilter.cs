// Stand-in for UnityEngine.MeshFilter: the component holding an object's mesh.
namespace UnityEngine
{
    public sealed class MeshFilter : Component
    {
        private Mesh current;

        public Mesh mesh
        {
            get { return current ?? (current = new Mesh()); }
            set { current = value; }
        }
    }
}
