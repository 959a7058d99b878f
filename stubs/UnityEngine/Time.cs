// Stand-in for the Unity engine's Time, Screen, Application, Debug and Input.
using System;

namespace UnityEngine
{
    /// <summary>
    /// Advanced by Engine.Frame.
    /// </summary>
    public static class Time
    {
        public static float time;
        public static float deltaTime;
        public static float timeSinceLevelLoad;
    }

    /// <summary>
    /// A phone held upright.
    /// </summary>
    public static class Screen
    {
        public static int width = 1080;
        public static int height = 1920;
    }

    public enum RuntimePlatform
    {
        OSXPlayer,
        Android,
        IPhonePlayer
    }

    public static class Application
    {
        public static RuntimePlatform platform = RuntimePlatform.Android;

        public static void OpenURL(string url)
        {
            Console.WriteLine("[OpenURL] " + url);
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    /// <summary>
    /// The pointer, set by the host.
    /// </summary>
    public static class Input
    {
        public static Vector3 mousePosition;
    }
}
