/*
 * Builds a looping rotation tween from serialized data, snapping the transform to the start angles
 * before each rebuild.
 */
using DG.Tweening;
using UnityEngine;

namespace Planes.Animations
{
    public class DoTweenRotation : DoTweenAnimation
    {
        [SerializeField]
        private RotationAnimationData animationData;

        protected override Tweener InitTweener()
        {
            // Completing and then killing earlier tweens on this transform keeps them from
            // fighting the new one.
            transform.DOComplete();
            transform.DOKill();
            transform.eulerAngles = animationData.startValue;
            return transform.DORotate(animationData.endValue, animationData.duration, animationData.mode).SetLoops(animationData.loops);            
        }
    }
}
