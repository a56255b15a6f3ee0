/*
 * Moves this object onto one screen edge in Awake, chosen by boundType and read from
 * ScreenWorldPoints.ScreenBounds. The right and left bounds take that edge's x with y 0, and the
 * top and bottom bounds take its y with x 0.
 */
using System;
using Planes.Utilities.ScreenBounds;
using UnityEngine;

using UnityEngine.Serialization;

namespace Planes.Game.Bounduary
{
    public class Bound : MonoBehaviour
    {
        [SerializeField] private BoundType boundType;

        private void Awake()
        {
            SetBoundsCollider(ScreenWorldPoints.ScreenBounds);
        }

        private void SetBoundsCollider(Planes.Utilities.ScreenBounds.ScreenBounds bounds)
        {
            switch (boundType)
            {
                case BoundType.Right:
                    transform.position = new Vector2(bounds.RightBottom.x, 0f);
                    break;
                case BoundType.Left:
                    transform.position = new Vector2(bounds.LeftBottom.x, 0f);
                    break;
                case BoundType.Top:
                    transform.position = new Vector2(0f, bounds.LeftUpper.y);
                    break;
                case BoundType.Bottom:
                    transform.position = new Vector2(0f, bounds.LeftBottom.y);
                    break;
                default:
                    // Only the four enum values are handled; any other value stored in the field
                    // throws.
                    throw new ArgumentOutOfRangeException();
            }
        }

        private enum BoundType
        {
            Right,
            Left,
            Top,
            Bottom
        }
    }
}
