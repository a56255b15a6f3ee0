/*
 * Serializable settings for a uniform scale tween: start and end scale, duration, loop count and
 * LoopType.
 */
using System;
using DG.Tweening;

namespace Planes.Animations
{
    [Serializable]
    public class ScaleAnimationData
    {
        public float startValue;
        public float endValue;
        public float duration;
        public int loops;
        public LoopType loopType;
    }
}
