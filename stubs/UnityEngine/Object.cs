// Stand-in for UnityEngine.Object: name, fake null after Destroy, Instantiate, Find and DontDestroyOnLoad.
using System;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        private static int ids;
        internal int id = ++ids;
        internal bool destroyed;
        private string objectName = "";

        internal static int NewId()
        {
            return ++ids;
        }

        public virtual string name
        {
            get { return objectName; }
            set { objectName = value; }
        }

        public override string ToString()
        {
            return name + " (" + GetType().FullName + ")";
        }

        public static bool operator ==(Object x, Object y)
        {
            if (ReferenceEquals(x, y))
            {
                return true;
            }
            if (y is null)
            {
                return x.destroyed;
            }
            return x is null && y.destroyed;
        }

        public static bool operator !=(Object x, Object y)
        {
            return !(x == y);
        }

        public static implicit operator bool(Object exists)
        {
            return !(exists is null) && !exists.destroyed;
        }

        public static void Destroy(Object obj, float t = 0f)
        {
            if (obj)
            {
                EngineLoop.destroys.Add((obj, Time.time + t));
            }
        }

        public static void DestroyImmediate(Object obj)
        {
            EngineLoop.DestroyNow(obj);
        }

        /// <summary>
        /// Unity warns when the target is not a root; here a child silently marks its root to be
        /// kept.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (go)
            {
                go.transform.root.gameObject.keep = true;
            }
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)EngineLoop.Clone(original, null, true, null, Quaternion.identity);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return (T)EngineLoop.Clone(original, null, true, position, rotation);
        }

        public static Object FindObjectOfType(Type type)
        {
            return FindObjectsOfType(type).FirstOrDefault();
        }

        public static Object[] FindObjectsOfType(Type type)
        {
            if (type == typeof(GameObject))
            {
                return EngineLoop.objects.Where(g => g.activeInHierarchy).ToArray();
            }
            return EngineLoop.comps.Where(c => !c.destroyed && type.IsInstanceOfType(c) && c.gameObject.activeInHierarchy).ToArray();
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return (T)FindObjectOfType(typeof(T));
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return FindObjectsOfType(typeof(T)).Cast<T>().ToArray();
        }
    }
}
