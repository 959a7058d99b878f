// Stand-in for the Unity engine's RuntimePlatform and Application.
using System;

namespace UnityEngine
{
    public enum RuntimePlatform
    {
        OSXPlayer,
        Android,
        IPhonePlayer
    }

    public static class Application
    {
        /// <summary>
        /// Settable here, unlike Unity's read-only one.
        /// </summary>
        public static RuntimePlatform platform = RuntimePlatform.Android;

        public static void OpenURL(string url)
        {
            Console.WriteLine("[OpenURL] " + url);
        }
    }
}
