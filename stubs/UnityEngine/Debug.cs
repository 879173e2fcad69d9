// Stand-in for UnityEngine.Debug: prints to the console; errors and exceptions are counted in EngineHost.ErrorCount.
using System;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message ?? "Null");
        }

        public static void LogError(object message)
        {
            Console.WriteLine("Error: " + message);
            EngineHost.ErrorCount++;
        }

        public static void DrawLine(Vector3 start, Vector3 end, Color color)
        {
        }
    }
}
