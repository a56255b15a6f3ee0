/*
 * Strange view that wraps a Unity Button with scale animations. While the object is enabled, the
 * button's onClick is forwarded to the OnClick event. Show scales the button up, and only when
 * that tween completes does it make the button interactable and raise OnShow. Hide disables the
 * button at once and deactivates the object when its shrink tween ends. Pressing and releasing
 * play a small scale effect only while the button is interactable. Every tween uses
 * SetUpdate(true), so animations keep running when Time.timeScale is zero.
 */
using DG.Tweening;
using CalsaLio.Utils.Extensions;
using strange.extensions.mediation.impl;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine.UI;

using Random = UnityEngine.Random;

namespace CalsaLio.Strange
{
    [RequireComponent(typeof(Button))]
    public class HButton : View, IPointerDownHandler, IPointerUpHandler
    {
        public event UnityAction OnClick;
        public event UnityAction OnShow;

        private Button myButton;
        /// <summary>
        /// Fetches the required Button on first use and caches it; the null check relies on Unity's
        /// overloaded equality.
        /// </summary>
        public Button MyButton => myButton == null ? (myButton = GetComponent<Button>()) : myButton;

        #region In editor

        [SerializeField] protected float fadeAnimationTime = 0.5f;

        [SerializeField] private float holdAnimationTime = 0.15f;
        [SerializeField] private float holdAnimationScale = 1.1f;

        #endregion

        #region Unity API

        /// <summary>
        /// Adding the listener in OnEnable and removing it in OnDisable keeps one listener per
        /// enable cycle.
        /// </summary>
        protected virtual void OnEnable()
        {
            MyButton.onClick.AddListener(TriggerClick);
        }

        protected virtual void OnDisable()
        {
            MyButton.onClick.RemoveListener(TriggerClick);
        }

        #endregion

        #region Public Methods
        protected internal virtual void DisableButton()
        {
            MyButton.interactable = false;
        }
        protected internal virtual void EnableButton()
        {
            MyButton.interactable = true;
        }

        public virtual void TriggerClick()
        {
            OnClick.Dispatch();
        }

        public virtual float Show(float delay = 0)
        {
            gameObject.SetActive(true);

            // Kills any running tween on this transform, such as a half-played hide, so the show
            // tween starts from the current scale without competition.
            transform.DOKill();

            var showTween = ScaleAnimating(Vector3.one, fadeAnimationTime).SetDelay(delay).OnComplete(OnShowCompletedHandler).SetEase(Ease.OutBack).SetUpdate(true);

            return showTween.Duration();
        }

        public float Hide(bool shouldAnimate)
        {
            return Hide(0f, shouldAnimate);
        }

        public virtual float Hide(float delay = 0f, bool shouldAnimate = true)
        {
            // Interaction is cut before the tween starts, so clicks during the shrink are ignored.
            MyButton.interactable = false;
            
            transform.DOKill();

            var hideTween = ScaleAnimating(Vector3.zero, fadeAnimationTime).SetDelay(delay).OnComplete(delegate
            {
                gameObject.SetActive(false);
            }).SetEase(Ease.InBack).SetUpdate(true);

            // Completing at once jumps to zero scale and fires OnComplete, so the object is
            // deactivated right away. The full duration is still returned.
            if (!shouldAnimate) hideTween.Complete();

            return hideTween.Duration();
        }

        public virtual void OnPointerDown(PointerEventData eventData)
        {
            // Gives no press effect while the button is disabled, which includes the time before
            // Show completes.
            if (!MyButton.interactable) return;

            ScaleAnimating(Vector3.one * holdAnimationScale, holdAnimationTime)
                .SetEase(Ease.OutBack);
            
        }

        public virtual void OnPointerUp(PointerEventData eventData)
        {
            if (!MyButton.interactable) return;

            ScaleAnimating(Vector3.one, holdAnimationTime)
                .SetEase(Ease.InBack);
        }

        #endregion

        #region Private Methods

        private Tween ScaleAnimating(Vector3 scale, float duration)
        {
            return transform.DOScale(scale, duration).SetUpdate(true);
        }

        private void OnShowCompletedHandler()
        {
            // Show re-enables interaction only here, so a show tween killed by Hide or DOKill does
            // not re-enable the button.
            MyButton.interactable = true;

            OnShow.Dispatch();
        }

        #endregion
    }
}
