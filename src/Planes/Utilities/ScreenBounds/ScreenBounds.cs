/*
 * The four screen corners as world-space 2D points, filled by ScreenWorldPoints.
 */
using UnityEngine;

namespace Planes.Utilities.ScreenBounds
{
    public struct ScreenBounds
    {
        public Vector2 LeftUpper;
        public Vector2 RightUpper;
        public Vector2 LeftBottom;
        public Vector2 RightBottom;
    }
}
