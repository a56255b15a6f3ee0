using UnityEngine;

namespace Planes.Utilities.ScreenBounds
{
    // The main camera's view in world units.
    public static class ScreenWorldPoints
    {
        public static ScreenBounds ScreenBounds => new ScreenBounds
        {
            LeftUpper = ToWorld(0f, 1f),
            RightUpper = ToWorld(1f, 1f),
            LeftBottom = ToWorld(0f, 0f),
            RightBottom = ToWorld(1f, 0f)
        };

        public static Vector2 ScreenSize => ToWorld(1f, 1f) - ToWorld(0f, 0f);

        // A random point at least margin world units inside the screen edges.
        public static Vector3 GetPointInside(float margin)
        {
            Vector2 min = ToWorld(0f, 0f);
            Vector2 max = ToWorld(1f, 1f);
            return new Vector3(Random.Range(min.x + margin, max.x - margin), Random.Range(min.y + margin, max.y - margin), 0f);
        }

        private static Vector2 ToWorld(float x, float y)
        {
            return Camera.main.ViewportToWorldPoint(new Vector3(x, y, 0f));
        }
    }
}
