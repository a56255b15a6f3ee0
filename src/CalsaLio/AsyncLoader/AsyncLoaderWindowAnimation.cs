/*
 * Fades a loader canvas group in or out and returns the fixed fade time, so callers know when the
 * fade ends.
 */
using DG.Tweening;
using CalsaLio.Windows;
using UnityEngine;

namespace CalsaLio.AsyncLoader
{
    public class AsyncLoaderWindowAnimation : IWindowAnimation
    {
        private const float FADE_DURATION = 0.2f;
        
        private readonly CanvasGroup canvasGroup;

        public AsyncLoaderWindowAnimation(CanvasGroup canvasGroup)
        {
            this.canvasGroup = canvasGroup;
        }

        public float Show()
        {
            // SetUpdate(true) runs the tween on unscaled time, so the fade still plays while the
            // game is paused.
            canvasGroup.DOFade(1f, FADE_DURATION).SetUpdate(true);
            return FADE_DURATION;
        }

        public float Hide()
        {
            canvasGroup.DOFade(0f, FADE_DURATION).SetUpdate(true);
            return FADE_DURATION;
        }
    }
}
