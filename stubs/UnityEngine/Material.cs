// Stand-in for UnityEngine.Material: holds the shader property values set on it.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Material : Object
    {
        private readonly Dictionary<string, object> properties;

        /// <summary>
        /// Unity has no public parameterless Material constructor; here a material starts with no
        /// properties at all.
        /// </summary>
        public Material()
        {
            properties = new Dictionary<string, object>();
        }

        public Material(Material source)
        {
            properties = new Dictionary<string, object>(source.properties);
            name = source.name;
        }

        public Color color
        {
            // An unset _Color reads as white here, whereas Unity reads the shader's default.
            get { return properties.TryGetValue("_Color", out object c) ? (Color)c : Color.white; }
            set { SetColor("_Color", value); }
        }

        public void SetColor(string name, Color value)
        {
            properties[name] = value;
        }

        public void SetFloat(string name, float value)
        {
            properties[name] = value;
        }

        public void SetTexture(string name, Texture value)
        {
            properties[name] = value;
        }

        public Texture GetTexture(string name)
        {
            return properties.TryGetValue(name, out object t) ? t as Texture : null;
        }
    }
}
