// Stand-in for UnityEngine.QualitySettings: the quality levels and the current one.
namespace UnityEngine
{
    public static class QualitySettings
    {
        /// <summary>
        /// The names and the starting level are fixed here, where Unity takes both from the
        /// project's quality settings.
        /// </summary>
        private static int level = 2;
        public static float shadowDistance = 150f;

        public static string[] names
        {
            get { return new[] { "Fastest", "Fast", "Simple", "Good", "Beautiful", "Fantastic" }; }
        }

        public static int GetQualityLevel()
        {
            return level;
        }

        public static void SetQualityLevel(int index)
        {
            level = index;
        }
    }
}
