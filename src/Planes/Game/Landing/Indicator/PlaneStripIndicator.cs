/*
 * Overlay for plane strips. When shown, it bobs its graphic up and down in an endless loop. It
 * also sets the inner image to the player's currently customised plane sprite, big or small
 * depending on the strip type. On reset it kills the bobbing tween and returns the graphic to its
 * local origin.
 */
using Planes.CoreModules;
using UnityEngine;
using DG.Tweening;
using Planes.Game.Aircrafts;
using UnityEngine.UI;
using Planes.GameInput;
using Planes.Game.Customisation;

namespace Planes.Game.Landing.Indicator
{
    public class PlaneStripIndicator : AirportIndicator
    {
        [SerializeField]
        private Image indicatorGraphic;
        [SerializeField]
        private Image insideGraphic;

        protected override void ShowIndicator()
        {
            base.ShowIndicator();
            Animate();
            SetCurrentItem();
        }

        private void SetCurrentItem()
        {
            // Only PlaneBig gets the big sprite. Every other strip type gets the small one.
            if (TargetStripType == LandStripType.PlaneBig)
            {
                insideGraphic.sprite = CustomisationController.Instance.GetCurrentBigSprite();
            }
            else
            {
                insideGraphic.sprite = CustomisationController.Instance.GetCurrentSmallSprite();
            }
        }

        private void Animate()
        {
            // Moves 0.35 units down and back, half a second each way, forever, on unscaled time.
            indicatorGraphic.transform.DOLocalMoveY(indicatorGraphic.transform.localPosition.y - .35f, .5f).SetLoops(-1, LoopType.Yoyo).SetUpdate(true);
        }

        protected override void ResetIndicator()
        {
            indicatorGraphic.transform.DOKill();
            ResetAnimation();
        }

        private void ResetAnimation()
        {
            // Resets to the local origin, not to where the graphic stood before animating. A
            // graphic placed elsewhere ends up at the origin after the first hide.
            indicatorGraphic.transform.localPosition = Vector3.zero;
        }

        private void OnValidate()
        {
            // In the editor, fills an empty reference with the first Image found on this object or
            // its children.
            if (indicatorGraphic == null)
            {
                indicatorGraphic = GetComponentInChildren<Image>();
            }
        }
    }
}
