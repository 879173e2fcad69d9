// Stand-in-only host API: registers scenes and prefabs, steps frames, presses input and counts errors.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static partial class EngineHost
    {
        internal static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>(StringComparer.OrdinalIgnoreCase);

        public static int ErrorCount { get; set; }
        public static string PersistentDataPath { get; set; } = Path.Combine(Path.GetTempPath(), "survival-data");
        public static List<string> OpenedUrls { get; } = new List<string>();
        public static string LastGuiLabel { get; set; }

        public static void RegisterScene(string name, Action build)
        {
            scenes[name] = build;
        }

        public static void RegisterPrefab(string resourcePath, GameObject prefab)
        {
            prefabs[resourcePath.Trim('/')] = prefab;
            foreach (Transform t in prefab.GetComponentsInChildren<Transform>(true))
            {
                t.gameObject.asset = true;
                foreach (Component c in t.gameObject.components)
                {
                    c.live = false;
                }
            }
            EngineLoop.objects.RemoveAll(g => g.asset);
            EngineLoop.comps.RemoveAll(c => c.gameObject.asset);
        }

        public static void Step(int frames = 1)
        {
            for (int i = 0; i < frames; i++)
            {
                EngineLoop.Frame();
            }
        }

        public static void Run(float seconds)
        {
            Step((int)Math.Round(seconds / Time.Frame));
        }

        public static void Reset()
        {
            EngineLoop.Clear();
            DG.Tweening.DOTween.EngineReset();
            OpenedUrls.Clear();
            ErrorCount = 0;
        }

        /// <summary>
        /// Unlike quitting a Unity player, no object is disabled or destroyed here; only
        /// OnApplicationFocus(false) and OnApplicationQuit go to live components before PlayerPrefs
        /// are saved.
        /// </summary>
        public static void Quit()
        {
            foreach (Component c in EngineLoop.comps.Where(c => c.live).ToArray())
            {
                EngineLoop.Call(c, "OnApplicationFocus", false);
            }
            foreach (Component c in EngineLoop.comps.Where(c => c.live).ToArray())
            {
                EngineLoop.Call(c, "OnApplicationQuit");
            }
            PlayerPrefs.Save();
        }

        public static void PressKey(KeyCode key)
        {
            Input.next.keys.Add(key);
        }

        public static void PressButton(string buttonName)
        {
            Input.next.buttons.Add(buttonName);
        }

        public static void PressMouseButton(int button)
        {
            Input.next.mouse.Add(button);
        }

        public static void SetAxis(string axisName, float value)
        {
            Input.next.axes[axisName] = value;
        }

        public static void AddTouch(Touch touch)
        {
            Input.next.touches.Add(touch);
        }
    }
}
