/*
 * Countdown display for the retention bonus that hides itself when the timer reaches zero. It
 * raises OnEnableView each time it is activated, so its mediator can refresh it.
 */
using CalsaLio.Utils.Extensions;
using CalsaLio.Utils.UI;
using UnityEngine;

using strange.extensions.mediation.impl;
using UnityEngine.Events;
using System;

namespace CalsaLio.Economy.Bonuses.RetentionBonus
{
    public class RetentionBonusTimerView : View
    {
        public event UnityAction OnEnableView;

        [SerializeField] private TimerField timerField;

        protected void OnEnable()
        {
            // Fires on every activation, including the one caused by Show.
            OnEnableView.Dispatch();
        }
        
        public void Hide()
        {
            gameObject.SetActive(false);
        }

        public void Show()
        {
            gameObject.SetActive(true);
        }

        public void SetBonusSecondsLeft(int seconds)
        {
            // Zero means the bonus is ready, so the countdown is taken off screen.
            if(seconds == 0)
            {
                Hide();
            }
            else
            {
                TimeSpan time = TimeSpan.FromSeconds(seconds);
                timerField.SetTime(time);
            }
        }
    }
}
