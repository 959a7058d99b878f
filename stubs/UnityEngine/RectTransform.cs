// Stand-in for the Unity engine's RectTransform.
namespace UnityEngine
{
    /// <summary>
    /// The transform of a UI object, with its position on the canvas.
    /// </summary>
    public class RectTransform : Transform
    {
        public Vector2 anchoredPosition;
    }
}
