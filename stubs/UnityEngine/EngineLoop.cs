// Stand-in for Unity's player loop: lifecycle messages, coroutines, Invoke, deferred Destroy, Instantiate and scene loads.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine.Events;

namespace UnityEngine
{
    internal static class EngineLoop
    {
        internal class Pending
        {
            internal MonoBehaviour owner;
            internal string method;
            internal double at;
        }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Component> comps = new List<Component>();
        internal static readonly List<Coroutine> routines = new List<Coroutine>();
        internal static readonly List<Pending> invokes = new List<Pending>();
        internal static readonly List<(Object obj, double at)> destroys = new List<(Object, double)>();
        internal static bool holding;
        internal static string scene;
        internal static AsyncOperation sceneOperation;
        /// <summary>
        /// Only these three messages are sent, by index 0, 1 and 2 in Send. LateUpdate is never
        /// called, unlike in Unity, which calls it after every Update. OnGUI runs once a frame
        /// here, while Unity may call it several times a frame, once per GUI event.
        /// </summary>
        private static readonly string[] Loop = { "FixedUpdate", "Update", "OnGUI" };
        private static double fixedTime;
        private static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
        private static readonly Dictionary<Type, FieldInfo[]> fields = new Dictionary<Type, FieldInfo[]>();

        internal static void Report(Exception e)
        {
            Console.WriteLine(e is TargetInvocationException && e.InnerException != null ? e.InnerException : e);
            EngineHost.ErrorCount++;
        }

        private static void Guard(Action action)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                Report(e);
            }
        }

        private static MethodInfo Method(Type type, string name, int count)
        {
            MethodInfo m;
            if (!methods.TryGetValue((type, name, count), out m))
            {
                for (Type t = type; m == null && t != typeof(Object); t = t.BaseType)
                {
                    m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(i => i.Name == name && i.GetParameters().Length == count);
                }
                methods[(type, name, count)] = m;
            }
            return m;
        }

        internal static bool Call(Component c, string name, params object[] args)
        {
            MethodInfo m = Method(c.GetType(), name, args.Length);
            if (m != null)
            {
                Guard(() => m.Invoke(c, args));
            }
            return m != null;
        }

        internal static void Sync(GameObject go)
        {
            if (holding || go.asset)
            {
                return;
            }
            foreach (Component c in go.components.ToArray())
            {
                SyncComponent(c);
            }
            foreach (Transform child in go.transform.children.ToArray())
            {
                Sync(child.gameObject);
            }
        }

        internal static void SyncComponent(Component c)
        {
            if (holding || c.destroyed || c.go.asset)
            {
                return;
            }
            if (c.gameObject.activeInHierarchy && !c.awoken)
            {
                c.awoken = true;
                Call(c, "Awake");
            }
            Enable(c);
        }

        private static void Enable(Component c)
        {
            bool live = !c.destroyed && c.gameObject.activeInHierarchy && (!(c is Behaviour) || ((Behaviour)c).enabled);
            if (live != c.live)
            {
                c.live = live;
                Call(c, live ? "OnEnable" : "OnDisable");
            }
            if (!c.gameObject.activeInHierarchy)
            {
                StopRoutines(c);
            }
        }

        internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Coroutine co = new Coroutine { owner = owner };
            co.stack.Add(routine);
            routines.Add(co);
            Advance(co);
            return co;
        }

        internal static void StopRoutines(Component owner)
        {
            foreach (Coroutine co in routines.Where(r => ReferenceEquals(r.owner, owner)))
            {
                co.done = true;
            }
        }

        private static void Advance(Coroutine co)
        {
            co.frame = Time.frameCount;
            while (!co.done)
            {
                IEnumerator top = co.stack[co.stack.Count - 1];
                bool more = false;
                try
                {
                    more = top.MoveNext();
                }
                catch (Exception e)
                {
                    Report(e);
                    co.done = true;
                }
                if (co.done)
                {
                    return;
                }
                if (!more)
                {
                    co.stack.RemoveAt(co.stack.Count - 1);
                    co.done = co.stack.Count == 0;
                    continue;
                }
                co.wait = top.Current;
                if (co.wait is IEnumerator)
                {
                    co.stack.Add((IEnumerator)co.wait);
                    continue;
                }
                if (co.wait is WaitForSeconds)
                {
                    co.until = Time.scaled + ((WaitForSeconds)co.wait).seconds;
                }
                return;
            }
        }

        private static void RunRoutines(Type phase)
        {
            foreach (Coroutine co in routines.ToArray())
            {
                object w = co.wait;
                bool ready = phase != null ? phase.IsInstanceOfType(w)
                    : co.frame < Time.frameCount && !(w is WaitForFixedUpdate) && !(w is WaitForEndOfFrame)
                      && (!(w is WaitForSeconds) || Time.scaled >= co.until - 1e-6)
                      && (!(w is AsyncOperation) || ((AsyncOperation)w).isDone)
                      && (!(w is Coroutine) || ((Coroutine)w).done);
                if (ready && !co.done)
                {
                    Advance(co);
                }
            }
            routines.RemoveAll(r => r.done);
        }

        private static void Send(int message)
        {
            int count = comps.Count;
            for (int i = 0; i < count; i++)
            {
                Component c = comps[i];
                if (c.live && c.started && !c.destroyed)
                {
                    c.loop = c.loop ?? Loop.Select(n => Method(c.GetType(), n, 0))
                        .Select(m => m == null ? null : (Action)Delegate.CreateDelegate(typeof(Action), c, m)).ToArray();
                    if (c.loop[message] != null)
                    {
                        Guard(c.loop[message]);
                    }
                }
            }
        }

        internal static void Frame()
        {
            // Every step advances unscaled time by exactly Time.Frame and scaled time by
            // Time.Frame times timeScale, so time is simulated frame by frame rather than read
            // from the clock as in Unity.
            Time.frameCount++;
            Time.unscaled += Time.Frame;
            Time.frameDelta = Time.Frame * Time.timeScale;
            Time.scaled += Time.frameDelta;
            Input.BeginFrame();
            for (int i = 0; i < comps.Count; i++)
            {
                Component c = comps[i];
                if (c.live && !c.started && !c.destroyed)
                {
                    c.started = true;
                    Call(c, "Start");
                }
            }
            fixedTime += Time.frameDelta;
            while (Time.fixedDeltaTime > 0f && fixedTime >= Time.fixedDeltaTime - 1e-6)
            {
                fixedTime -= Time.fixedDeltaTime;
                Time.inFixed = true;
                Send(0);
                Guard(Physics.EngineFixedStep);
                RunRoutines(typeof(WaitForFixedUpdate));
                Time.inFixed = false;
            }
            Send(1);
            RunRoutines(null);
            foreach (Pending p in invokes.ToArray())
            {
                if (Time.scaled >= p.at - 1e-6 && invokes.Remove(p) && p.owner)
                {
                    if (!Call(p.owner, p.method))
                    {
                        Debug.LogError("Trying to Invoke method: " + p.owner.GetType().Name + "." + p.method + " couldn't be called.");
                    }
                }
            }
            Guard(() => DG.Tweening.DOTween.EngineUpdate(Time.deltaTime, Time.Frame));
            Send(2);
            RunRoutines(typeof(WaitForEndOfFrame));
            foreach (var d in destroys.ToArray())
            {
                if (Time.scaled >= d.at - 1e-6 && destroys.Remove(d))
                {
                    DestroyNow(d.obj);
                }
            }
            Compact();
            if (scene != null)
            {
                // Unlike Unity, where progress follows the real loading work, an async load here
                // gains 0.3 progress per frame up to 0.9. Starting from 0, it reads 0.3, 0.6 and
                // 0.9 after three frames, and the scene is loaded, with progress 1 and isDone set,
                // at the end of the fourth.
                if (sceneOperation != null && sceneOperation.progress < 0.9f)
                {
                    sceneOperation.progress = Math.Min(0.9f, sceneOperation.progress + 0.3f);
                }
                else
                {
                    AsyncOperation operation = sceneOperation;
                    LoadScene(scene);
                    if (operation != null)
                    {
                        operation.progress = 1f;
                        operation.isDone = true;
                    }
                }
            }
        }

        private static void Compact()
        {
            comps.RemoveAll(c => c.destroyed);
            objects.RemoveAll(g => g.destroyed);
        }

        internal static void RequestScene(string name, AsyncOperation operation)
        {
            if (!EngineHost.scenes.ContainsKey(name))
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been registered.");
                return;
            }
            scene = name;
            sceneOperation = operation;
        }

        private static void LoadScene(string name)
        {
            scene = null;
            sceneOperation = null;
            foreach (GameObject go in objects.ToArray())
            {
                if (go.transform.parentRef is null && !go.keep)
                {
                    DestroyNow(go);
                }
            }
            Compact();
            holding = true;
            Guard(EngineHost.scenes[name]);
            holding = false;
            foreach (Component c in comps.ToArray())
            {
                if (!c.awoken && !c.destroyed && c.gameObject.activeInHierarchy)
                {
                    c.awoken = true;
                    Call(c, "Awake");
                }
            }
            // Here every Awake of the new scene runs before any OnEnable, whereas Unity calls each
            // component's OnEnable right after its own Awake.
            foreach (Component c in comps.ToArray())
            {
                Enable(c);
            }
        }

        internal static void DestroyNow(Object obj)
        {
            // Destroying a Transform is silently ignored here, whereas Unity logs an error saying
            // this is not permitted.
            if (!obj || obj is Transform)
            {
                return;
            }
            GameObject go = obj as GameObject;
            Component c = obj as Component;
            if (go != null)
            {
                foreach (Component k in go.components.ToArray())
                {
                    DestroyNow(k);
                }
                foreach (Transform child in go.transform.children.ToArray())
                {
                    DestroyNow(child.gameObject);
                }
                go.transform.parentRef?.children.Remove(go.transform);
                go.transform.destroyed = true;
            }
            else if (c != null)
            {
                if (c.live)
                {
                    c.live = false;
                    Call(c, "OnDisable");
                }
                if (c.awoken)
                {
                    Call(c, "OnDestroy");
                }
                c.go.components.Remove(c);
                StopRoutines(c);
                invokes.RemoveAll(i => ReferenceEquals(i.owner, c));
            }
            obj.destroyed = true;
        }

        internal static Object Clone(Object original, Transform parent, bool stays, Vector3? position, Quaternion rotation)
        {
            Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject root = original as GameObject ?? (original as Component)?.gameObject;
            if (root == null)
            {
                map[original] = RuntimeHelpers.GetUninitializedObject(original.GetType());
            }
            else
            {
                Collect(root, map);
            }
            foreach (KeyValuePair<object, object> pair in map.ToArray())
            {
                Copy(pair.Key, pair.Value, map);
                Object clone = (Object)pair.Value;
                clone.id = Object.NewId();
                clone.destroyed = false;
                if (clone is GameObject)
                {
                    ((GameObject)clone).asset = ((GameObject)clone).keep = false;
                    objects.Add((GameObject)clone);
                }
                else if (clone is Component)
                {
                    Component c = (Component)clone;
                    c.awoken = c.live = c.started = false;
                    c.loop = null;
                    comps.Add(c);
                }
            }
            Object copy = (Object)map[original];
            if (root == null)
            {
                copy.name = original.name + "(Clone)";
                return copy;
            }
            GameObject top = (GameObject)map[root];
            top.name = root.name + "(Clone)";
            top.transform.Attach(parent, stays);
            if (position.HasValue)
            {
                top.transform.position = position.Value;
                top.transform.rotation = rotation;
            }
            Sync(top);
            return copy;
        }

        private static void Collect(GameObject go, Dictionary<object, object> map)
        {
            map[go] = RuntimeHelpers.GetUninitializedObject(typeof(GameObject));
            foreach (Component c in go.components)
            {
                map[c] = Activator.CreateInstance(c.GetType(), true);
            }
            foreach (Transform child in go.transform.children)
            {
                Collect(child.gameObject, map);
            }
        }

        private static void Copy(object from, object to, Dictionary<object, object> map)
        {
            FieldInfo[] list;
            if (!fields.TryGetValue(from.GetType(), out list))
            {
                List<FieldInfo> found = new List<FieldInfo>();
                for (Type t = from.GetType(); t != typeof(object); t = t.BaseType)
                {
                    found.AddRange(t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .Where(f => !typeof(Delegate).IsAssignableFrom(f.FieldType)));
                }
                fields[from.GetType()] = list = found.ToArray();
            }
            // Every instance field except delegate-typed ones is copied, private and
            // non-serialized fields included. Unity's Instantiate copies only serialized fields
            // and leaves the rest as the new instance's constructor and field initializers set
            // them.
            foreach (FieldInfo f in list)
            {
                f.SetValue(to, Map(f.GetValue(from), map));
            }
        }

        private static object Map(object value, Dictionary<object, object> map)
        {
            object mapped;
            if (value == null || value is string || value.GetType().IsValueType)
            {
                return value;
            }
            if (map.TryGetValue(value, out mapped))
            {
                return mapped;
            }
            Array array = value as Array;
            if (array != null)
            {
                Array copy = (Array)array.Clone();
                if (array.Rank == 1 && !array.GetType().GetElementType().IsValueType)
                {
                    for (int i = 0; i < array.Length; i++)
                    {
                        copy.SetValue(Map(array.GetValue(i), map), i);
                    }
                }
                return copy;
            }
            if (value.GetType().IsGenericType && value is IList)
            {
                IList list = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in (IList)value)
                {
                    list.Add(Map(item, map));
                }
                return list;
            }
            if (value.GetType().IsGenericType && value is IDictionary)
            {
                IDictionary dictionary = (IDictionary)Activator.CreateInstance(value.GetType());
                foreach (DictionaryEntry entry in (IDictionary)value)
                {
                    dictionary[Map(entry.Key, map)] = Map(entry.Value, map);
                }
                return dictionary;
            }
            UnityEventBase listeners = value as UnityEventBase;
            if (listeners != null)
            {
                return listeners.Copy(call => Rebind(call, map));
            }
            return value;
        }

        /// <summary>
        /// A listener whose target (or a target its closure holds) lies inside the cloned object calls the clone.
        /// </summary>
        private static Delegate Rebind(Delegate call, Dictionary<object, object> map)
        {
            object target = call.Target;
            if (target != null && !(target is Object))
            {
                target = RuntimeHelpers.GetUninitializedObject(call.Target.GetType());
                Copy(call.Target, target, map);
            }
            return Delegate.CreateDelegate(call.GetType(), Map(target, map), call.Method);
        }

        internal static void Clear()
        {
            foreach (GameObject go in objects.ToArray())
            {
                if (go.transform.parentRef is null)
                {
                    DestroyNow(go);
                }
            }
            objects.Clear();
            comps.Clear();
            routines.Clear();
            invokes.Clear();
            destroys.Clear();
            holding = false;
            scene = null;
            sceneOperation = null;
            fixedTime = 0;
            Time.scaled = Time.unscaled = 0;
            Time.frameCount = 0;
            Time.frameDelta = 0f;
            Time.timeScale = 1f;
            Time.fixedDeltaTime = Time.Frame;
            Input.now = new Input.Device();
            Input.next = new Input.Device();
        }
    }
}
