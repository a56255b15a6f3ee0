/*
 * Zooms the main camera toward a point. One DOTween sequence scales the orthographic size and
 * moves the camera at the same time. The target is first clamped to screen corners scaled by the
 * same factor. Its z is set to the camera's own z, so the camera never moves in depth.
 */
using DG.Tweening;
using Planes.Utilities;
using static Planes.Utilities.ScreenBounds.ScreenWorldPoints;
using UnityEngine;

namespace Planes.Game.Cam
{
    public static class Zoomer
    {
        private static Camera GameCamera => UnityEngine.Camera.main;

        /// <summary>
        /// value multiplies the current orthographic size rather than setting it, so 0.5 halves the
        /// visible height. The callback runs after the delay, once the joined size and move tweens
        /// finish.
        /// </summary>
        public static void ZoomIn(Vector3 target, float value, float time, float delay = 0.0f, TweenCallback callback = null)
        {
            target = ClampToScreenSide(target, value);
            DOTween.Sequence()
                .Append(TweenSize(value, time))
                .Join(TweenPosition(target, time))                
                .SetDelay(delay)
                .OnComplete(callback);
        }

        private static Vector3 ClampToScreenSide(Vector3 target, float value)
        {
            // The clamp corners shrink with value, so a closer zoom keeps the target nearer the
            // screen centre.
            target = target.Clamp(ScreenBounds.LeftBottom * value, ScreenBounds.RightUpper * value); //For zooming
            target = ResetZPosition(target);
            return target;
        }

        private static Vector3 ResetZPosition(Vector3 target)
        {
            return target.SetZ(GameCamera.transform.position.z);
        }

        private static Tweener TweenSize(float value, float time)
        {
            return GameCamera.DOOrthoSize(GameCamera.orthographicSize * value, time);
        }

        private static Tweener TweenPosition(Vector3 target, float time)
        {
            return GameCamera.transform.DOMove(target, time, false);
        }
    }
}
