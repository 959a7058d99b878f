/*
 * Shuffles a list in place with a Fisher–Yates pass that swaps each position, from the end down,
 * with a random index at or before it; lists of zero or one item are left unchanged.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace popsicklestickpuzzle
{
    public static class Utility
    {
        private static System.Random random = new System.Random();
        public static void ShuffleList<T>(this IList<T> list)
        {
            int n = list.Count;
            while (n > 1)
            {
                n--;
                int k = random.Next(n + 1);
                T value = list[k];
                list[k] = list[n];
                list[n] = value;
            }
        }
    }
}
