// Stand-in for the Unity engine's LineRenderer.
namespace UnityEngine
{
    public class LineRenderer : Component
    {
        public float startWidth;
        public Material material = new Material();
    }
}
