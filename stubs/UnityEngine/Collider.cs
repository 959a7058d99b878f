// Stand-in for the Unity engine's Collider, SphereCollider and CircleCollider2D.
namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled = true;
    }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;
    }

    public class CircleCollider2D : Collider
    {
    }
}
