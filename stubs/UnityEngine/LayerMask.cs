// Stand-in for the Unity engine's LayerMask.
using System;

namespace UnityEngine
{
    public static class LayerMask
    {
        private static readonly string[] names = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "", "Droppable" };

        public static int NameToLayer(string layerName)
        {
            return Array.IndexOf(names, layerName);
        }

        public static int GetMask(params string[] layerNames)
        {
            int mask = 0;
            foreach (string layerName in layerNames)
            {
                // An unknown name gives layer -1, so 1 << -1 sets bit 31; Unity skips such names.
                mask |= 1 << NameToLayer(layerName);
            }
            return mask;
        }
    }
}
