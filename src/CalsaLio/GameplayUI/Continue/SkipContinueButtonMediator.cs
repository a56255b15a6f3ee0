/*
 * Mediates the skip button of the continue offer. It starts hidden, appears once the countdown has
 * run longer than the configured delay, and hides on game end or continue. A click skips the
 * continue and ends the game.
 */
using CalsaLio.Ads.API.Data;
using CalsaLio.Config;
using CalsaLio.Core.Signals;
using CalsaLio.Strange;

namespace CalsaLio.GameplayUI.Continue
{
    public class SkipContinueButtonMediator : HButtonMediator<SkipContinueButton>
    {
        [Inject] private IContinueTimerModel continueTimer;
        [Inject] private GameEndSignal gameEnd;
        [Inject] private GameContinueSignal gameContinue;
        [Inject] private IConfigService configService;
        
        /// <summary>
        /// Stops the config lookup and Show call once the button has appeared during a countdown.
        /// </summary>
        private bool isShown;

        public override void OnRegister()
        {
            base.OnRegister();
            
            continueTimer.OnStart.AddListener(OnContinueTimerStart);
            continueTimer.OnUpdate.AddListener(OnContinueTimerUpdate);
            gameEnd.AddListener(Hide);
            gameContinue.AddListener(Hide);

            View.Hide(false);
        }

        private void OnContinueTimerStart()
        {
            // Each new countdown may show the button again.
            isShown = false;
        }

        private void OnContinueTimerUpdate(ContinueProgress continueProgress)
        {
            if (isShown)
            {
                return;
            }

            var continueAdConfig = configService.GetConfig<ContinueAdConfig>();
            // With a delay of 2, the button appears on the first update with more than 2 seconds
            // passed.
            if (continueProgress.TimePassed > continueAdConfig.TimeBeforeSkipButtonShow)
            {
                Show();
                isShown = true;
            }
        }

        public override void OnRemove()
        {
            base.OnRemove();
            
            continueTimer.OnStart.RemoveListener(OnContinueTimerStart);
            continueTimer.OnUpdate.RemoveListener(OnContinueTimerUpdate);
            gameEnd.RemoveListener(Hide);
            gameContinue.RemoveListener(Hide);
        }

        protected override void OnClick()
        {
            // The timer is disabled before the game end is dispatched.
            continueTimer.Skip();
            gameEnd.Dispatch();
        }
    }
}
