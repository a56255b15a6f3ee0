/*
 * Serializable settings for one rotation tween: start and end angles, duration, DOTween RotateMode
 * and loop count.
 */
using System;
using DG.Tweening;
using UnityEngine;

namespace Planes.Animations
{
    [Serializable]
    public class RotationAnimationData
    {
        public Vector3 startValue;
        public Vector3 endValue;
        public float duration;
        public RotateMode mode;
        public int loops;
    }
}
