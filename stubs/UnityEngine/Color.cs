// Stand-in for the Unity engine's Color.
namespace UnityEngine
{
    public struct Color
    {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float r, float g, float b, float a = 1f)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color white { get { return new Color(1, 1, 1); } }
        public static Color black { get { return new Color(0, 0, 0); } }

        /// <summary>
        /// t is not clamped here; Unity's Color.Lerp clamps it to 0..1.
        /// </summary>
        public static Color Lerp(Color from, Color to, float t)
        {
            return new Color(from.r + (to.r - from.r) * t, from.g + (to.g - from.g) * t, from.b + (to.b - from.b) * t, from.a + (to.a - from.a) * t);
        }

        public override string ToString()
        {
            return "#" + ColorUtility.ToHtmlStringRGB(this) + ColorUtility.Byte(a).ToString("X2");
        }
    }
}
