// Stand-in for the Unity engine's Canvas.
namespace UnityEngine
{
    public class Canvas : Component
    {
    }
}
