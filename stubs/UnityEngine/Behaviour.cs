// Stand-in for the Unity engine's Behaviour.
namespace UnityEngine
{
    /// <summary>
    /// A component that can be switched on and off.
    /// </summary>
    public class Behaviour : Component
    {
        public bool enabled = true;
    }
}
