/*
 * Countdown state for the continue offer, tracking time passed against a fixed duration using
 * unscaled time.
 */
using UnityEngine;

namespace CalsaLio.GameplayUI.Continue
{
    public struct ContinueProgress
    {
        private readonly float continueDuration;

        public ContinueProgress(float continueDuration)
        {
            this.continueDuration = continueDuration;
            TimePassed = 0;
        }

        public float TimePassed { get; private set; }
        public float TimeLeft => continueDuration - TimePassed;
        /// <summary>
        /// Clamped at zero once time runs out, for example duration 5 and 5.2 passed gives a
        /// negative ratio, reported as 0.
        /// </summary>
        public float CountdownPercent => Mathf.Max(TimeLeft / continueDuration, 0);

        public void UpdateTimePassed()
        {
            // Unscaled time keeps the countdown running when the game's time scale is changed,
            // such as during a pause.
            TimePassed += Time.unscaledDeltaTime;
        }

        /// <summary>
        /// The duration is kept, so only the elapsed time restarts.
        /// </summary>
        public void Reset()
        {
            TimePassed = 0f;
        }
    }
}
