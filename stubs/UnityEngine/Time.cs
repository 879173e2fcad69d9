// Stand-in for UnityEngine.Time: the stepped clock of EngineLoop (0.02 s frames, timeScale, fixed step).
namespace UnityEngine
{
    public static class Time
    {
        internal const float Frame = 0.02f;
        internal static double scaled;
        internal static double unscaled;
        internal static float frameDelta;
        internal static bool inFixed;

        public static float time
        {
            get { return (float)scaled; }
        }

        public static float deltaTime
        {
            get { return inFixed ? fixedDeltaTime : frameDelta; }
        }

        public static float fixedDeltaTime { get; set; } = Frame;
        public static float timeScale { get; set; } = 1f;
        /// <summary>
        /// Internal here, while Unity's Time.frameCount is public.
        /// </summary>
        internal static int frameCount;
    }
}
