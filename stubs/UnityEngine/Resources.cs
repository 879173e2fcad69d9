// Stand-in for UnityEngine.Resources: files under dataPath/Resources (any case, an exact folder name first, any extension), host prefabs, blank placeholders.
using System;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Resources
    {
        public static Object Load(string path)
        {
            return Load(path, typeof(Object));
        }

        public static T Load<T>(string path) where T : Object
        {
            return Load(path, typeof(T)) as T;
        }

        /// <summary>
        /// Returns an already finished operation and frees nothing, where Unity unloads unused
        /// assets.
        /// </summary>
        public static AsyncOperation UnloadUnusedAssets()
        {
            return new AsyncOperation { isDone = true, progress = 1f };
        }

        private static Object Load(string path, Type type)
        {
            GameObject prefab;
            if (type.IsAssignableFrom(typeof(GameObject)) && EngineHost.prefabs.TryGetValue(path.Trim('/'), out prefab))
            {
                return prefab;
            }
            string name = Path.GetFileName(path);
            string file = Find(path);
            byte[] bytes = file == null ? null : File.ReadAllBytes(file);
            bool png = file != null && file.EndsWith(".png", StringComparison.OrdinalIgnoreCase);
            // Sprites, textures, audio clips and materials are made even when no file is found,
            // where Unity returns null; only a PNG file gives real pixels, and audio or material
            // file contents are never read.
            if (type == typeof(Sprite))
            {
                Texture2D texture = Texture(name, png ? bytes : null);
                Sprite sprite = Sprite.Create(texture, new Rect(0f, 0f, texture.width, texture.height), new Vector2(0.5f, 0.5f));
                sprite.name = name;
                return sprite;
            }
            if (type == typeof(Texture2D) || type == typeof(Texture))
            {
                return Texture(name, png ? bytes : null);
            }
            if (type == typeof(AudioClip))
            {
                return new AudioClip { name = name };
            }
            if (type == typeof(Material))
            {
                return new Material { name = name };
            }
            return file != null && type.IsAssignableFrom(typeof(TextAsset)) ? new TextAsset(bytes) { name = name } : null;
        }

        private static Texture2D Texture(string name, byte[] png)
        {
            Texture2D texture = new Texture2D(2, 2);
            if (png != null)
            {
                texture.LoadImage(png);
            }
            texture.name = name;
            return texture;
        }

        private static string Find(string path)
        {
            string found = Path.Combine(Application.dataPath, "Resources");
            string[] parts = path.Split(new[] { '/', '\\' }, StringSplitOptions.RemoveEmptyEntries);
            for (int i = 0; i < parts.Length && found != null; i++)
            {
                if (!Directory.Exists(found))
                {
                    return null;
                }
                found = i < parts.Length - 1
                    ? Directory.GetDirectories(found).OrderBy(d => Path.GetFileName(d) != parts[i]).FirstOrDefault(d => string.Equals(Path.GetFileName(d), parts[i], StringComparison.OrdinalIgnoreCase))
                    : Directory.GetFiles(found).OrderBy(f => f).FirstOrDefault(f => string.Equals(Path.GetFileNameWithoutExtension(f), parts[i], StringComparison.OrdinalIgnoreCase));
            }
            return found;
        }
    }
}
