/*
 * Shows a tutorial overlay. Enabling it restores its graphics to full alpha and fades them in,
 * then plays its Animation clip on unscaled time. Hide fades the graphics out and then deactivates
 * the object. All fades run as one DOTween sequence that ignores time scale, and isActive ends the
 * animation loop once hiding begins.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using Planes.Utilities;
using UnityEngine;
using UnityEngine.UI;

namespace Planes.Tutorial
{
    [RequireComponent(typeof(Animation))]
    public class TutorialBehaviour : MonoBehaviour
    {
        [SerializeField] private List<MaskableGraphic> tutorialComponents;
        private bool isActive;

        private Animation anim;
        private Sequence fadeSequence;
        [SerializeField] private float fadeTime = .5f;

        void Awake()
        {
            anim = GetComponent<Animation>();
            // Without an Animation the object turns itself off, since Play depends on the
            // component.
            if (anim == null)
            {
                gameObject.SetActive(false);
            }
        }

        private void OnEnable()
        {
            // Alpha is restored first because DOFade(0).From() fades up to the current alpha, and
            // a previous fade-out left it at 0.
            ResetGraphicAlpha();
            Show();
        }

        private void ResetGraphicAlpha()
        {
            foreach (var component in tutorialComponents)
            {
                component.color = component.color.SetAlpha(1f);
            }
        }

        private void Show()
        {
            isActive = true;
            FadeIn();
        }

        public void Hide()
        {
            isActive = false;
            FadeOut();
        }

        private void FadeIn()
        {
            Fade(true, Play);
        }

        private void FadeOut()
        {
            Fade(false, Deactivate);
        }

        private void Fade(bool fadeIn, TweenCallback onComplete = null)
        {
            // Kill(true) completes a running fade at its end values before the new sequence
            // replaces it.
            fadeSequence.Kill(true);
            fadeSequence = DOTween.Sequence();
            fadeSequence.SetUpdate(true);
            foreach (MaskableGraphic t in tutorialComponents)
            {
                if (fadeIn)
                {
                    fadeSequence.Join(t.DOFade(0f, fadeTime).From());
                }
                else
                {
                    fadeSequence.Join(t.DOFade(0f, fadeTime));
                }
            }

            fadeSequence.OnComplete(onComplete);
            fadeSequence.Play();
        }

        private void Deactivate()
        {
            gameObject.SetActive(false);
        }

        void Play()
        {
            StartCoroutine(PlayAnimationUnscaled());
        }

        private IEnumerator PlayAnimationUnscaled()
        {
            anim.Play();

            float currentTime = 0f;
            float clipLength = anim.clip.length;
            AnimationState animationState = anim[anim.clip.name];

            // Each frame advances a local clock by unscaled delta, capped at the clip length, and
            // sets normalizedTime directly, so the clip plays even when timeScale is 0. Example:
            // 0.5 s into a 2 s clip gives 0.25. A looping clip restarts from 0.
            while (anim.isPlaying && isActive)
            {
                currentTime = Mathf.Min(clipLength, currentTime + Time.unscaledDeltaTime);
                var step = currentTime / clipLength;

                animationState.normalizedTime = step;

                if (currentTime >= clipLength && animationState.wrapMode == WrapMode.Loop)
                {
                    currentTime = 0f;
                }

                yield return new WaitForEndOfFrame();
            }

            anim.Stop();
        }
    }
}
