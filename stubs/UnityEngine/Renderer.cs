// Stand-in for UnityEngine.Renderer: holds its materials; material/materials give this renderer its own copies, as Unity does.
using System;

namespace UnityEngine
{
    public class Renderer : Component
    {
        private Material[] shared;
        private bool own;

        private Material[] Shared
        {
            get { return shared ?? (shared = new[] { new Material() }); }
        }

        public Material sharedMaterial
        {
            get { return Shared[0]; }
            set { Shared[0] = value; }
        }

        public Material[] materials
        {
            get
            {
                if (!own)
                {
                    shared = Array.ConvertAll(Shared, m => new Material(m));
                    own = true;
                }
                // The stored array itself, so element writes change this renderer; Unity returns a
                // fresh copy each call.
                return shared;
            }
            set { shared = value; }
        }

        public Material material
        {
            get { return materials[0]; }
            set { sharedMaterial = value; }
        }
    }
}
