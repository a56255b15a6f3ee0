/*
 * Base of every window. Show activates the window, plays its animation (by default a fade of its
 * CanvasGroup in unscaled time) and calls OnShow. Hide plays the animation back, calls OnHide and
 * destroys the window once the animation is over; a hidden window cannot be shown again. The
 * optional close button hides the window, and the optional backdrop is opaque in FullScreen fade
 * mode and dimmed otherwise.
 */
using System.Collections;
using CalsaLio.Strange;
using DG.Tweening;
using strange.extensions.mediation.impl;
using UnityEngine;
using UnityEngine.UI;

namespace CalsaLio.Windows
{
    [RequireComponent(typeof(CanvasGroup))]
    public class Window : View
    {
        private const float FADE_DURATION = 0.25f;

        public WindowFadeMode fadeMode;

        [SerializeField] private HButton closeButton;
        [SerializeField] private Graphic backdrop;
        [SerializeField] private float dimmedBackdropAlpha = 0.6f;

        private CanvasGroup canvasGroup;
        private IWindowAnimation windowAnimation;
        private bool isHidden;

        protected CanvasGroup CanvasGroup => canvasGroup != null ? canvasGroup : canvasGroup = GetComponent<CanvasGroup>();

        private IWindowAnimation Animation => windowAnimation ?? (windowAnimation = GetAnimation());

        public void Show(float delay = 0)
        {
            if (isHidden)
            {
                return;
            }

            gameObject.SetActive(true);

            if (closeButton != null)
            {
                closeButton.OnClick -= Close;
                closeButton.OnClick += Close;
            }

            if (backdrop != null)
            {
                var color = backdrop.color;
                backdrop.color = new Color(color.r, color.g, color.b, fadeMode == WindowFadeMode.FullScreen ? 1f : dimmedBackdropAlpha);
            }

            if (delay > 0)
            {
                StartCoroutine(OpenAfter(delay));
            }
            else
            {
                Open();
            }
        }

        public void Hide(bool immediately = false)
        {
            if (isHidden)
            {
                return;
            }

            isHidden = true;
            StopAllCoroutines();

            if (closeButton != null)
            {
                closeButton.OnClick -= Close;
            }

            var duration = immediately || !gameObject.activeInHierarchy ? 0f : Animation.Hide();
            OnHide();

            if (duration > 0)
            {
                StartCoroutine(DestroyAfter(duration));
            }
            else
            {
                Destroy(gameObject);
            }
        }

        protected virtual IWindowAnimation GetAnimation()
        {
            return new FadeAnimation(CanvasGroup);
        }

        protected virtual void OnShow()
        {
        }

        protected virtual void OnHide()
        {
        }

        private void Close()
        {
            Hide();
        }

        private void Open()
        {
            Animation.Show();
            OnShow();
        }

        private IEnumerator OpenAfter(float delay)
        {
            yield return new WaitForSecondsRealtime(delay);
            Open();
        }

        private IEnumerator DestroyAfter(float delay)
        {
            yield return new WaitForSecondsRealtime(delay);
            Destroy(gameObject);
        }

        private class FadeAnimation : IWindowAnimation
        {
            private readonly CanvasGroup group;

            public FadeAnimation(CanvasGroup group)
            {
                this.group = group;
            }

            public float Show()
            {
                if (group == null)
                {
                    return 0f;
                }

                group.alpha = 0f;
                group.DOFade(1f, FADE_DURATION).SetUpdate(true);
                return FADE_DURATION;
            }

            public float Hide()
            {
                if (group == null)
                {
                    return 0f;
                }

                group.DOFade(0f, FADE_DURATION).SetUpdate(true);
                return FADE_DURATION;
            }
        }
    }
}
