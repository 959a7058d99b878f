// Stand-in for the Unity engine's Screen.
namespace UnityEngine
{
    /// <summary>
    /// A phone held upright.
    /// </summary>
    public static class Screen
    {
        public static int width = 1080;
        public static int height = 1920;
    }
}
