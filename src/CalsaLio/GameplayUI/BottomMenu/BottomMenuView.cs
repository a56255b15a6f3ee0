/*
 * Switches the bottom bar between button sets for the start, gameplay, pause, continue and result
 * states. Each state call cancels any running transition and hides the buttons that are currently
 * active. It waits for the longest hide, then shows each button flagged for the new state one
 * after another.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using strange.extensions.mediation.impl;

namespace CalsaLio.GameplayUI.BottomMenu
{
    public class BottomMenuView : View
    {
        public List<BottomButtonData> buttonsData;

        #region Mediation Interface

        public void SetStartState()
        {
            // Stopping coroutines first lets the newest state win: a transition cut short during
            // its hide wait never shows its buttons.
            StopAllCoroutines();
            StartCoroutine(ActivateButtons(q => q.startState));
        }

        public void SetGameplayState()
        {
            StopAllCoroutines();
            StartCoroutine(ActivateButtons(q => q.gameplayState));
        }

        public void SetPauseState()
        {
            StopAllCoroutines();
            StartCoroutine(ActivateButtons(q => q.pauseState));
        }

        public void SetContinueState()
        {
            StopAllCoroutines();
            StartCoroutine(ActivateButtons(q => q.continueState));
        }
        
        public void SetResultState()
        {
            StopAllCoroutines();
            StartCoroutine(ActivateButtons(q => q.resultState));
        }

        private IEnumerator ActivateButtons(Func<BottomButtonData, bool> predicate)
        {
            // The target set is taken before hiding, so a button in both the old and the new set
            // is hidden and then shown again.
            List<BottomMenuButton> buttonsToEnable = buttonsData.Where(predicate).Select(q => q.button).ToList();
            yield return StartCoroutine(HideActiveButtons());
            ShowButtons(buttonsToEnable);
        }

        private IEnumerator HideActiveButtons()
        {
            List<BottomMenuButton> buttonsToDisable = GetActiveButtons();

            float animationTime = 0f;
            foreach (var button in buttonsToDisable)
            {
                // The hides run together, so the wait is the longest one: hides of 0.3 s and 0.5 s
                // wait 0.5 s, in real time so that a pause does not stall it.
                animationTime = Mathf.Max(animationTime, button.Hide(shouldAnimate: true));
            }

            yield return new WaitForSecondsRealtime(animationTime);
            
            foreach (var button in buttonsToDisable)
            {
                button.SetAnchorActive(false);
            }
        }

        private List<BottomMenuButton> GetActiveButtons()
        {
            // A button counts as active when it is active in the hierarchy, which follows its
            // parent anchor.
            return buttonsData.Where(q => q.button.gameObject.activeInHierarchy).Select(q => q.button).ToList();
        }

        private void ShowButtons(List<BottomMenuButton> buttonsToEnable)
        {
            float delay = 0f;
            foreach (var button in buttonsToEnable)
            {
                button.RefreshState();
                if (!button.IsButtonActive)
                {
                    continue;
                }
                
                button.SetAnchorActive(true);
                // Each button starts when the previous one ends: with 0.3 s animations, buttons
                // start at 0, 0.3 and 0.6 s. Buttons turned off during RefreshState are skipped
                // and add no delay.
                delay += button.Show(delay);
            }
        }

        public void Hide(bool shouldAnimate)
        {
            foreach (BottomButtonData buttonData in buttonsData)
            {
                buttonData.button.Hide(shouldAnimate: shouldAnimate);
            }                
        }

        public void SetRestartState()
        {
            SetStartState();
        }
        
        #endregion

        #region Service classes

        [Serializable]
        public class BottomButtonData
        {
            public BottomMenuButton button;
            public bool startState;
            public bool gameplayState;
            public bool pauseState;
            public bool continueState;
            public bool resultState;
        }

        #endregion
    }
}
