// Stand-in for DG.Tweening (DOTween): linear tweens and sequences stepped by the engine loop.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T pNewValue);
    public delegate void TweenCallback();

    public enum LoopType { Restart, Yoyo, Incremental }
    /// <summary>
    /// Only ErrorsOnly exists here, while the real enum also has Default and Verbose.
    /// </summary>
    public enum LogBehaviour { ErrorsOnly }

    public static class DOTween
    {
        static readonly List<Tween> tweens = new List<Tween>();

        /// <summary>
        /// This ignores all three settings and does nothing, whereas the real DOTween.Init sets up
        /// its engine and applies them.
        /// </summary>
        public static void Init(bool? recycleAllByDefault = null, bool? useSafeMode = null, LogBehaviour? logBehaviour = null)
        {
        }

        public static Sequence Sequence()
        {
            return Add(new Sequence());
        }

        public static Tweener To(DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 endValue, float duration)
        {
            return Add(new Tweener<Vector3>(null, getter, setter, endValue, duration, Vector3.LerpUnclamped, (a, b) => a + b));
        }

        internal static T Add<T>(T t) where T : Tween
        {
            tweens.Add(t);
            return t;
        }

        internal static void Remove(Tween t)
        {
            tweens.Remove(t);
        }

        internal static int Pause(object target)
        {
            int n = 0;
            foreach (Tween t in tweens)
            {
                if (t.target == target && !t.paused)
                {
                    t.paused = true;
                    n++;
                }
            }
            return n;
        }

        /// <summary>
        /// Nothing calls this on its own, unlike DOTween, which steps its tweens from its own
        /// update component every frame. The caller must pass each frame's time, and
        /// unscaledDeltaTime is ignored.
        /// </summary>
        internal static void EngineUpdate(float deltaTime, float unscaledDeltaTime)
        {
            foreach (Tween t in tweens.ToArray())
                t.Update(deltaTime);
            tweens.RemoveAll(t => t.killed);
        }

        internal static void EngineReset()
        {
            tweens.Clear();
        }
    }

    public abstract class Tween
    {
        internal object target;
        internal float duration;
        internal int loops = 1;
        internal LoopType loopType;
        internal bool relative, paused, killed, started;
        internal TweenCallback onComplete;
        float position;

        internal virtual bool Dead { get { return target is UnityEngine.Object o && o == null; } }

        internal float FullDuration { get { return loops < 0 ? float.PositiveInfinity : duration * loops; } }

        internal void Update(float dt)
        {
            if (killed || paused)
                return;
            if (Dead)
            {
                killed = true;
                return;
            }
            position += dt;
            if (FullDuration - position < 0.0001f)
                position = FullDuration;
            try
            {
                Goto(Math.Min(position, FullDuration));
            }
            catch (Exception)
            {
                killed = true;
                return;
            }
            if (position >= FullDuration)
            {
                killed = true;
                if (onComplete != null)
                    onComplete();
            }
        }

        internal void Goto(float time)
        {
            if (!started)
            {
                started = true;
                Startup();
            }
            int loop = duration > 0f ? (int)(time / duration) : 0;
            float t = duration > 0f ? time / duration - loop : 1f;
            if (loops >= 0 && loop >= loops)
            {
                loop = loops - 1;
                t = 1f;
            }
            if (loopType == LoopType.Yoyo && loop % 2 == 1)
                t = 1f - t;
            Apply(t, loopType == LoopType.Incremental ? loop : 0);
        }

        internal virtual void Startup()
        {
        }

        internal abstract void Apply(float t, int increment);
    }

    public abstract class Tweener : Tween
    {
    }

    sealed class Tweener<T> : Tweener
    {
        readonly DOGetter<T> getter;
        readonly DOSetter<T> setter;
        readonly Func<T, T, float, T> lerp;
        readonly Func<T, T, T> add;
        T start, end;

        internal Tweener(object target, DOGetter<T> getter, DOSetter<T> setter, T end, float duration, Func<T, T, float, T> lerp, Func<T, T, T> add)
        {
            this.target = target;
            this.getter = getter;
            this.setter = setter;
            this.end = end;
            this.duration = duration;
            this.lerp = lerp;
            this.add = add;
        }

        internal override void Startup()
        {
            start = getter();
            if (relative)
                end = add(start, end);
        }

        internal override void Apply(float t, int increment)
        {
            setter(lerp(start, end, increment + t));
        }
    }

    public sealed class Sequence : Tween
    {
        readonly List<KeyValuePair<float, Tween>> items = new List<KeyValuePair<float, Tween>>();
        internal float lastStart;

        internal override bool Dead { get { return items.Exists(i => i.Value.Dead); } }

        internal Sequence Add(float at, Tween t)
        {
            DOTween.Remove(t);
            items.Add(new KeyValuePair<float, Tween>(at, t));
            lastStart = at;
            duration = Math.Max(duration, at + t.FullDuration);
            return this;
        }

        internal override void Apply(float t, int increment)
        {
            float time = t * duration;
            foreach (KeyValuePair<float, Tween> item in items)
            {
                if (time >= item.Key || item.Value.started)
                    item.Value.Goto(Mathf.Clamp(time - item.Key, 0f, item.Value.FullDuration));
            }
        }
    }
}
