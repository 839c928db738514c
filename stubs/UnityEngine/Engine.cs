// Stands in for the Unity engine, so that the library runs outside it. It has no frame loop:
// whoever plays the engine's part sets Time.deltaTime and Application.isPlaying.
using System;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime
        {
            get; set;
        }
    }

    public static class Application
    {
        public static bool isPlaying
        {
            get; set;
        }
    }

    /// <summary>
    /// Writes to the console, errors to standard error.
    /// </summary>
    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogWarning(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogError(object message)
        {
            Console.Error.WriteLine(message);
        }
    }

    public class Texture2D
    {
    }

    public class AssetBundle
    {
    }
}
