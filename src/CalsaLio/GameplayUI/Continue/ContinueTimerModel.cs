/*
 * Runs the continue countdown as a coroutine, dispatching a start signal, an update carrying the
 * progress once per frame, and a complete signal when time runs out. Init must run first to read
 * the duration from the continue ad config and reset state. A countdown can start only while a
 * continue is enabled and none is running; Continue, Skip and the natural end disable it until
 * Reset. StopTimer only halts the coroutine, so a countdown can later be resumed from where it
 * stopped.
 */
using System.Collections;
using CalsaLio.Ads.API.Data;
using CalsaLio.Config;
using CalsaLio.Utils;
using JetBrains.Annotations;
using UnityEngine;

namespace CalsaLio.GameplayUI.Continue
{
    [UsedImplicitly]
    public class ContinueTimerModel : IContinueTimerModel
    {
        [Inject] public OnContinueStartSignal OnStart { get; private set; }
        [Inject] public OnContinueUpdateSignal OnUpdate { get; private set; }
        [Inject] public OnContinueCompleteSignal OnComplete { get; private set; }
        [Inject] private IConfigService configService;

        public bool IsOn { get; private set; }
        
        private Coroutine timerCoroutine;
        private bool isContinueEnabled;
        private ContinueProgress continueProgress;

        public void Init()
        {
            // The duration is read only here, so config changes apply on the next Init.
            continueProgress = new ContinueProgress(configService.GetConfig<ContinueAdConfig>().ButtonVisibleTime);
            Reset();
        }

        public bool TryStartTimer()
        {
            // Refuses a second concurrent countdown, or a countdown after a continue was used or
            // skipped.
            if (timerCoroutine != null || !isContinueEnabled)
            {
                return false;
            }

            IsOn = true;
            timerCoroutine = CoroutineManager.StartCoroutine(TimerCor());
            OnStart.Dispatch();
            return true;
        }

        private IEnumerator TimerCor()
        {
            // The progress struct is a field, so elapsed time survives a stop and resume of the
            // coroutine.
            while (continueProgress.TimeLeft > 0)
            {
                OnUpdate.Dispatch(continueProgress);
                yield return null;
                continueProgress.UpdateTimePassed();
            }

            // A last update reports the final progress, with CountdownPercent clamped to 0, before
            // completion.
            OnUpdate.Dispatch(continueProgress);
            // Disabling the continue before OnComplete means the complete handlers see the timer
            // already off.
            Skip();
            OnComplete.Dispatch();
        }

        public void StopTimer()
        {
            // Leaves IsOn and the progress untouched, which is what lets
            // ResumeContinueTimerCommand restart the countdown.
            if (timerCoroutine is { })
            {
                CoroutineManager.StopCoroutine(timerCoroutine);
                timerCoroutine = null;
            }
        }

        public void Continue()
        {
            StopTimer();
            DisableContinue();
        }

        /// <summary>
        /// Has the same effect as Continue.
        /// </summary>
        public void Skip()
        {
            StopTimer();
            DisableContinue();
        }

        public void Reset()
        {
            // Clears the elapsed time and enables a fresh continue offer.
            StopTimer();
            continueProgress.Reset();
            isContinueEnabled = true;
            IsOn = false;
        }

        private void DisableContinue()
        {
            IsOn = false;
            isContinueEnabled = false;
        }
    }
}
