// Stand-in for DOTween's extension methods: Transform shortcuts and tween settings.
using UnityEngine;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        static Tweener Float(Transform target, DOGetter<float> getter, DOSetter<float> setter, float end, float duration)
        {
            return DOTween.Add(new Tweener<float>(target, getter, setter, end, duration, Mathf.LerpUnclamped, (a, b) => a + b));
        }

        static Tweener Move(Transform target, DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 end, float duration)
        {
            return DOTween.Add(new Tweener<Vector3>(target, getter, setter, end, duration, Vector3.LerpUnclamped, (a, b) => a + b));
        }

        static Tweener Rotate(Transform target, DOGetter<Quaternion> getter, DOSetter<Quaternion> setter, Quaternion end, float duration)
        {
            return DOTween.Add(new Tweener<Quaternion>(target, getter, setter, end, duration, Quaternion.SlerpUnclamped, (a, b) => a * b));
        }

        /// <summary>
        /// DOTween's optional snapping argument, which rounds the tweened values to whole numbers,
        /// is not offered here or by the other move shortcuts.
        /// </summary>
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration)
        {
            return Move(target, () => target.position, v => target.position = v, endValue, duration);
        }

        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration)
        {
            return Move(target, () => target.localPosition, v => target.localPosition = v, endValue, duration);
        }

        public static Tweener DOMoveX(this Transform target, float endValue, float duration)
        {
            return Float(target, () => target.position.x, x => target.position = new Vector3(x, target.position.y, target.position.z), endValue, duration);
        }

        public static Tweener DOMoveY(this Transform target, float endValue, float duration)
        {
            return Float(target, () => target.position.y, y => target.position = new Vector3(target.position.x, y, target.position.z), endValue, duration);
        }

        public static Tweener DOScaleY(this Transform target, float endValue, float duration)
        {
            return Float(target, () => target.localScale.y, y => target.localScale = new Vector3(target.localScale.x, y, target.localScale.z), endValue, duration);
        }

        /// <summary>
        /// Unlike DOTween, there is no optional RotateMode argument here or on DOLocalRotate; the
        /// tween runs through Quaternion.SlerpUnclamped toward Quaternion.Euler(endValue).
        /// </summary>
        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration)
        {
            return Rotate(target, () => target.rotation, q => target.rotation = q, Quaternion.Euler(endValue), duration);
        }

        public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration)
        {
            return Rotate(target, () => target.localRotation, q => target.localRotation = q, Quaternion.Euler(endValue), duration);
        }

        public static Tweener DOLookAt(this Transform target, Vector3 towards, float duration)
        {
            // DOTween's optional axisConstraint and up arguments are absent here; the look
            // rotation is fixed from the transform's position at the moment of the call.
            return Rotate(target, () => target.rotation, q => target.rotation = q, Quaternion.LookRotation(towards - target.position), duration);
        }

        public static int DOPause(this Component target)
        {
            return DOTween.Pause(target);
        }
    }

    public static class TweenSettingsExtensions
    {
        public static Sequence Append(this Sequence s, Tween t)
        {
            return s.Add(s.duration, t);
        }

        public static Sequence Join(this Sequence s, Tween t)
        {
            return s.Add(s.lastStart, t);
        }

        public static Sequence Insert(this Sequence s, float atPosition, Tween t)
        {
            return s.Add(atPosition, t);
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onComplete = action;
            return t;
        }

        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween
        {
            t.loops = loops;
            t.loopType = loopType;
            return t;
        }

        public static T SetRelative<T>(this T t) where T : Tween
        {
            t.relative = true;
            return t;
        }
    }

    public static class TweenExtensions
    {
        public static float Duration(this Tween t, bool includeLoops = true)
        {
            return includeLoops ? t.FullDuration : t.duration;
        }
    }
}
