// Stand-in for the Unity engine's Sprite, AudioClip and Material.
namespace UnityEngine
{
    public class Sprite : Object
    {
    }

    public class AudioClip : Object
    {
    }

    public class Material : Object
    {
        public Color color;
    }
}
