// Stand-in for UnityEngine.MonoBehaviour: script base with coroutines and Invoke by name.
using System.Collections;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return EngineLoop.StartRoutine(this, routine);
        }

        public void StopAllCoroutines()
        {
            EngineLoop.StopRoutines(this);
        }

        public void Invoke(string methodName, float time)
        {
            EngineLoop.invokes.Add(new EngineLoop.Pending { owner = this, method = methodName, at = Time.time + time });
        }

        public void CancelInvoke()
        {
            EngineLoop.invokes.RemoveAll(i => ReferenceEquals(i.owner, this));
        }
    }
}
