// Stand-in for UnityEngine.Events: UnityEvent<T> with listeners added in code (the scenes' wiring, as persistent listeners).
using System;

namespace UnityEngine.Events
{
    public delegate void UnityAction<T0>(T0 arg0);

    internal interface IListenerCopy
    {
        object Copy(Func<Delegate, Delegate> rebind);
    }

    public class UnityEvent<T0> : IListenerCopy
    {
        UnityAction<T0> calls;

        public void AddListener(UnityAction<T0> call) { calls += call; }
        public void Invoke(T0 arg0) { if (calls != null) calls(arg0); }

        object IListenerCopy.Copy(Func<Delegate, Delegate> rebind)
        {
            UnityEvent<T0> copy = new UnityEvent<T0>();
            foreach (Delegate call in calls?.GetInvocationList() ?? new Delegate[0])
            {
                copy.calls += (UnityAction<T0>)rebind(call);
            }
            return copy;
        }
    }
}
