// Stand-in host hook: clip events that the absent animation art would carry, by prefab name (clones included).
namespace UnityEngine
{
    public static partial class EngineHost
    {
        public static void RegisterClipEvent(GameObject prefab, string intParameter, int value, string method, float delay)
        {
            Animator.clipEvents.Add(new Animator.ClipEvent { prefab = prefab.name, parameter = intParameter, value = value, method = method, delay = delay });
        }
    }
}
