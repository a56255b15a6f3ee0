/*
 * Reference-counted loading overlay. Each show raises the count and restarts a real-time hide
 * timer, and each hide lowers it. The window is recreated on the first show or on any full-fade
 * show. It closes when the count returns to zero or when the timer fires, whichever comes first.
 * Closing resets the count to zero, so shows still outstanding are forgotten.
 */
using CalsaLio.Utils;
using CalsaLio.Windows;
using CalsaLio.Windows.Factory;
using JetBrains.Annotations;
using UnityEngine;
using Object = UnityEngine.Object;
using System.Collections;

namespace CalsaLio.AsyncLoader
{
    [UsedImplicitly]
    public class AsyncLoaderModel : IAsyncLoaderModel
    {
        private int Count
        {
            get => count;
            // Clamped at zero, so an extra TryHide leaves the count at 0 instead of going
            // negative.
            set => count = Mathf.Clamp(value, 0, int.MaxValue);
        }

        /// <summary>
        /// Seconds of real time before the overlay closes itself when no custom duration is given.
        /// </summary>
        private const float ASYNC_LOADER_DURATION = 3;
       
        private readonly WindowFactory windowFactory;
        private readonly IWindowModel windowModel;
        private Coroutine hideCor;
        private int count;

        public AsyncLoaderModel(WindowFactory windowFactory, IWindowModel windowModel)
        {
            this.windowFactory = windowFactory;
            this.windowModel = windowModel;
        }

        public void TryShow(bool fullFade = false)
        {
            TryShow(fullFade, ASYNC_LOADER_DURATION);
        }

        public void TryShow(float customHideDuration)
        {
            TryShow(false, customHideDuration);
        }

        /// <summary>
        /// Two calls give a count of 2 but create the window only once, unless the second asks for
        /// full fade. The timer restarts on every call, so the window closes the given duration
        /// after the latest show.
        /// </summary>
        public void TryShow(bool fullFade, float customHideDuration)
        {
            Count++;
            if (Count == 1 || fullFade)
                Show(fullFade);
            StartHideCor(customHideDuration);
        }

        public void TryHide()
        {
            // At count 0, decrementing clamps back to 0, so Hide runs again and re-hides the
            // window.
            Count--;
            if(Count == 0)
                Hide();
        }

        private IEnumerator HideCor(float duration)
        {
            // Realtime wait, so the timeout still elapses when the game's time scale is zero.
            yield return new WaitForSecondsRealtime(duration);
            
            Hide();
        }

        private void Show(bool fullFade)
        {
            // Any existing overlay is hidden before a new one is created, so switching to full
            // fade replaces it.
            windowModel.Hide<AsyncLoaderWindow>();
            AsyncLoaderWindowConstructor constructorParameters = new AsyncLoaderWindowConstructor(fullFade);
            windowFactory.CreateWindow<AsyncLoaderWindow, AsyncLoaderWindowConstructor>(constructorParameters).Show(0);
        }

        /// <summary>
        /// Shared by TryHide and the timer: it stops the timer and zeroes the count before hiding
        /// the window.
        /// </summary>
        private void Hide()
        {
            StopHideCor();
            Count = 0;
            windowModel.Hide<AsyncLoaderWindow>();
        }

        /// <summary>
        /// Stopping first means only the most recent timer is ever pending.
        /// </summary>
        private void StartHideCor(float duration)
        {
            StopHideCor();
            hideCor = CoroutineManager.StartCoroutine(HideCor(duration));
        }

        private void StopHideCor()
        {
            if (hideCor != null)
            {
                CoroutineManager.StopCoroutine(hideCor);
                hideCor = null;
            }
        }
    }
}
