/*
 * Extension helpers for colours, vectors, bounds and lists. SetAlpha and SetZ change a struct copy
 * and return it, so the caller must use the result; the random helpers use UnityEngine.Random.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Planes.Utilities
{
    public static class Extensions
    {
        public static Color SetAlpha(this Color color, float alpha)
        {
            color.a = alpha;
            return color;
        }

        public static Vector3 SetZ(this Vector3 vector, float z)
        {
            vector.z = z;
            return vector;
        }

        public static Vector3 Clamp(this Vector3 vector, Vector3 min, Vector3 max)
        {
            return new Vector3(Mathf.Clamp(vector.x, min.x, max.x), Mathf.Clamp(vector.y, min.y, max.y), Mathf.Clamp(vector.z, min.z, max.z));
        }

        public static Vector2 PointInside(this Bounds bounds)
        {
            // Only x and y are sampled; the bounds' z range is ignored.
            return new Vector2(Random.Range(bounds.min.x, bounds.max.x), Random.Range(bounds.min.y, bounds.max.y));
        }

        public static T GetRandom<T>(this List<T> list)
        {
            // The int overload of Random.Range excludes its max, so each index 0..Count-1 can come
            // out; an empty list throws.
            return list[Random.Range(0, list.Count)];
        }

        // In place (Fisher-Yates); more specific than LINQ's Shuffle, which returns a copy.
        public static void Shuffle<T>(this List<T> list)
        {
            for (int i = list.Count - 1; i > 0; i--)
            {
                // j runs over 0..i inclusive, so an element may stay where it is, and every
                // ordering is equally likely.
                int j = Random.Range(0, i + 1);
                (list[i], list[j]) = (list[j], list[i]);
            }
        }
    }
}
