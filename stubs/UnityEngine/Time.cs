// Stand-in for the Unity engine's Time.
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
}
