// Stand-in for the Unity UI package's Image.
namespace UnityEngine.UI
{
    public class Image : Component
    {
        public Sprite sprite;
        public Color color = Color.white;
        public float fillAmount = 1f;

        public RectTransform rectTransform
        {
            get { return (RectTransform)transform; }
        }
    }
}
