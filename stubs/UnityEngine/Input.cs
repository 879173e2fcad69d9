// Stand-in for UnityEngine.Input: a device on which only what EngineHost pressed for this frame is down.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        None, Backspace, Tab, Return, Escape, Space, Delete,
        Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        UpArrow, DownArrow, RightArrow, LeftArrow,
        LeftShift, RightShift, LeftControl, RightControl, LeftAlt, RightAlt,
        Mouse0, Mouse1, Mouse2
    }

    public enum TouchPhase
    {
        Began,
        Moved,
        Stationary,
        Ended,
        Canceled
    }

    public struct Touch
    {
        public int fingerId { get; set; }
        public TouchPhase phase { get; set; }
        public Vector2 position { get; set; }
    }

    public static class Input
    {
        internal class Device
        {
            internal HashSet<KeyCode> keys = new HashSet<KeyCode>();
            internal HashSet<string> buttons = new HashSet<string>();
            internal HashSet<int> mouse = new HashSet<int>();
            internal Dictionary<string, float> axes = new Dictionary<string, float>();
            internal List<Touch> touches = new List<Touch>();
        }

        internal static Device now = new Device();
        internal static Device next = new Device();

        internal static void BeginFrame()
        {
            now = next;
            next = new Device();
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return now.keys.Contains(key);
        }

        /// <summary>
        /// Unity throws for a button name not set up in its input settings; here an unknown name
        /// just reads as not pressed.
        /// </summary>
        public static bool GetButtonDown(string buttonName)
        {
            return now.buttons.Contains(buttonName);
        }

        public static bool GetMouseButtonDown(int button)
        {
            return now.mouse.Contains(button);
        }

        /// <summary>
        /// Unity smooths keyboard axes and throws for an unknown name; here the set value is
        /// returned as is, else 0.
        /// </summary>
        public static float GetAxis(string axisName)
        {
            float value;
            return now.axes.TryGetValue(axisName, out value) ? value : 0f;
        }

        public static int touchCount
        {
            get { return now.touches.Count; }
        }

        public static Touch[] touches
        {
            get { return now.touches.ToArray(); }
        }
    }
}
