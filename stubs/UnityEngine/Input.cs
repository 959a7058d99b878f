// Stand-in for the Unity engine's Input.
namespace UnityEngine
{
    /// <summary>
    /// The pointer, set by the host.
    /// </summary>
    public static class Input
    {
        public static Vector3 mousePosition;
    }
}
