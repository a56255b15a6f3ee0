/*
 * Bottom-bar button that shows by sliding up and scaling in and hides by sliding down and scaling
 * out, toggling its parent anchor object with it. Both animations run on unscaled time, so they
 * also play while the game is paused. Each returns its duration, so BottomMenuView can wait for
 * hides and stagger shows.
 */
using DG.Tweening;
using strange.extensions.mediation.impl;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using DG.Tweening.Core;
using CalsaLio.Strange;
using CalsaLio.Utils.Extensions;

namespace CalsaLio.GameplayUI.BottomMenu
{
    public class BottomMenuButton : HButton
    {
        public event UnityAction OnRefreshState;
        
        private Sequence animationSequence;
        private bool isButtonActive = true;

        /// <summary>
        /// Setting false hides the button at once without animation; setting true shows nothing
        /// until the next Show.
        /// </summary>
        public bool IsButtonActive
        {
            get => isButtonActive;
            set
            {
                isButtonActive = value;
                if (!isButtonActive)
                {
                    Hide(0f, shouldAnimate: false);
                }
            }
        }

        /// <summary>
        /// BottomMenuView calls this before it reads IsButtonActive, so OnRefreshState listeners
        /// can turn the button off for the coming state.
        /// </summary>
        public void RefreshState()
        {
            OnRefreshState.Dispatch();
        }

        public override float Show(float delay = 0f)
        {
            // Killing without completing leaves the button at its current pose, so a show that
            // interrupts a hide starts from mid-animation.
            ResetSequence();
            RectTransform selfRectTransform = GetComponent<RectTransform>();

            animationSequence = DOTween.Sequence();
            // The anchor is activated only when the sequence starts, so a delayed button stays
            // hidden until its turn.
            animationSequence
                .Append(selfRectTransform.DOAnchorPosY(0f, fadeAnimationTime).SetEase(Ease.OutBack))
                .Join(selfRectTransform.DOScale(Vector3.one, fadeAnimationTime).SetEase(Ease.OutBack))
                .SetUpdate(isIndependentUpdate: true)
                .OnStart(() => SetAnchorActive(true))
                .OnComplete(() => MyButton.interactable = true)
                .SetDelay(delay);

            return animationSequence.Duration();
        }

        public override float Hide(float delay = 0f, bool shouldAnimate = true)
        {
            ResetSequence();
            MyButton.interactable = false;
            RectTransform selfRectTransform = GetComponent<RectTransform>();

            animationSequence = DOTween.Sequence();
            animationSequence
                .Append(selfRectTransform.DOAnchorPosY(-selfRectTransform.rect.height, fadeAnimationTime)
                    .SetEase(Ease.InBack))
                .Join(selfRectTransform.DOScale(Vector3.zero, fadeAnimationTime).SetEase(Ease.InBack))
                .SetUpdate(true)
                .SetDelay(delay);

            // Complete jumps to the end pose, moved down by the rect's height and scaled to zero;
            // the anchor is then turned off and 0 is returned.
            if (!shouldAnimate)
            {
                animationSequence.Complete();
                SetAnchorActive(false);
                return 0f;
            }
            
            return animationSequence.Duration();
        }

        private void ResetSequence()
        {
            animationSequence?.Kill(complete: false);
        }

        public void SetAnchorActive(bool isActive)
        {
            // Needs a parent transform; the parent, not the button itself, is what gets toggled.
            GameObject parentAnchor = transform.parent.gameObject;
            parentAnchor.SetActive(isActive);
        }
    }
}
