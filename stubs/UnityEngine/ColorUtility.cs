// Stand-in for the Unity engine's ColorUtility.
using System.Globalization;

namespace UnityEngine
{
    public static class ColorUtility
    {
        /// <summary>
        /// Reads #RRGGBB and #RRGGBBAA; anything else leaves the colour at its default.
        /// </summary>
        public static bool TryParseHtmlString(string htmlString, out Color color)
        {
            color = default(Color);
            // Unity also accepts #RGB, #RGBA and colour names such as red; those fail here.
            if (htmlString == null || !htmlString.StartsWith("#") || (htmlString.Length != 7 && htmlString.Length != 9)
                || !uint.TryParse(htmlString.Substring(1), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out uint value))
            {
                return false;
            }
            if (htmlString.Length == 7)
            {
                value = value << 8 | 0xFF;
            }
            color = new Color((value >> 24) / 255f, (value >> 16 & 0xFF) / 255f, (value >> 8 & 0xFF) / 255f, (value & 0xFF) / 255f);
            return true;
        }

        public static string ToHtmlStringRGB(Color color)
        {
            return Byte(color.r).ToString("X2") + Byte(color.g).ToString("X2") + Byte(color.b).ToString("X2");
        }

        internal static int Byte(float channel)
        {
            return (int)System.Math.Round(System.Math.Max(0f, System.Math.Min(1f, channel)) * 255f);
        }
    }
}
