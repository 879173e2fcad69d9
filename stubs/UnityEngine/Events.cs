// Stand-in for UnityEngine.Events: UnityEvent and UnityEvent<T> with listeners added in code (the scenes' wiring, as persistent listeners).
using System;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public abstract class UnityEventBase
    {
        protected Delegate calls;

        internal UnityEventBase Copy(Func<Delegate, Delegate> rebind)
        {
            UnityEventBase copy = (UnityEventBase)MemberwiseClone();
            copy.calls = null;
            foreach (Delegate call in calls?.GetInvocationList() ?? new Delegate[0])
            {
                copy.calls = Delegate.Combine(copy.calls, rebind(call));
            }
            return copy;
        }
    }

    public class UnityEvent : UnityEventBase
    {
        /// <summary>
        /// Unlike UnityEngine.Events, this stub has no RemoveListener or RemoveAllListeners, so a
        /// listener added here can't be taken off again.
        /// </summary>
        public void AddListener(UnityAction call) { calls = Delegate.Combine(calls, call); }
        public void Invoke() { ((UnityAction)calls)?.Invoke(); }
    }

    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call) { calls = Delegate.Combine(calls, call); }
        public void Invoke(T0 arg0) { ((UnityAction<T0>)calls)?.Invoke(arg0); }
    }
}
