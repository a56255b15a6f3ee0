/*
 * Builds a scale tween from serialized data, killing older tweens on the transform and resetting
 * it to a uniform start scale before each rebuild.
 */
using DG.Tweening;
using UnityEngine;

namespace Planes.Animations
{
    public class DoTweenScale : DoTweenAnimation
    {
        [SerializeField]
        private ScaleAnimationData scaleData;

        protected override Tweener InitTweener()
        {
            transform.DOKill();
            // For example, a startValue of 0.5 gives a scale of (0.5, 0.5, 0.5).
            transform.localScale = Vector3.one * scaleData.startValue;
            
            return transform.DOScale(scaleData.endValue, scaleData.duration).SetLoops(scaleData.loops, scaleData.loopType);
        }

        protected override void SetUp()
        {
            base.SetUp();
        }
    }
}
