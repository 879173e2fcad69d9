// Stand-in for UnityEngine.RenderSettings: holds the fog settings.
namespace UnityEngine
{
    public static class RenderSettings
    {
        public static bool fog;
        public static float fogStartDistance;
        public static float fogEndDistance = 300f;
    }
}
