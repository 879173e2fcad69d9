// Stand-in for UnityEngine.Animator: parameters by name, and the clip events the host registers, sent after their delay and each loop after.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        internal class ClipEvent
        {
            public string prefab, parameter, method;
            public int value;
            public float delay;
        }

        internal static readonly List<ClipEvent> clipEvents = new List<ClipEvent>();
        /// <summary>
        /// One store holds every parameter type, so SetBool(name, true) makes GetFloat(name) 1 and
        /// GetInteger(name) 1, while Unity keeps each parameter to its declared type.
        /// </summary>
        private readonly Dictionary<string, float> values = new Dictionary<string, float>();
        private readonly List<(ClipEvent e, float left)> pending = new List<(ClipEvent e, float left)>();

        public float GetFloat(string name)
        {
            float value;
            values.TryGetValue(name, out value);
            return value;
        }

        public void SetFloat(string name, float value)
        {
            values[name] = value;
        }

        public bool GetBool(string name)
        {
            return GetFloat(name) != 0f;
        }

        public void SetBool(string name, bool value)
        {
            values[name] = value ? 1f : 0f;
        }

        public int GetInteger(string name)
        {
            return (int)GetFloat(name);
        }

        public void SetInteger(string name, int value)
        {
            if (GetInteger(name) == value)
            {
                return;
            }
            values[name] = value;
            pending.RemoveAll(p => p.e.parameter == name);
            foreach (ClipEvent e in clipEvents)
            {
                if (e.parameter == name && e.value == value && IsOf(e.prefab))
                {
                    pending.Add((e, e.delay));
                }
            }
        }

        public void Play(string stateName)
        {
        }

        public void CrossFade(string stateName, float normalizedTransitionDuration)
        {
        }

        private bool IsOf(string prefab)
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                if (t.gameObject.name.Replace("(Clone)", "") == prefab)
                {
                    return true;
                }
            }
            return false;
        }

        private void Update()
        {
            List<ClipEvent> due = new List<ClipEvent>();
            for (int i = 0; i < pending.Count; i++)
            {
                ClipEvent e = pending[i].e;
                float left = pending[i].left - Time.deltaTime;
                if (left <= 0f)
                {
                    // The clip loops while the parameter holds its value, so its event comes again each loop.
                    due.Add(e);
                    left += e.delay;
                }
                pending[i] = (e, left);
            }
            foreach (ClipEvent e in due)
            {
                for (Transform t = transform; t != null; t = t.parent)
                {
                    // The event goes to every object from this one up to the root, while Unity
                    // sends animation events only to the Animator's own object.
                    t.gameObject.SendMessage(e.method, null, SendMessageOptions.DontRequireReceiver);
                }
            }
        }
    }
}
