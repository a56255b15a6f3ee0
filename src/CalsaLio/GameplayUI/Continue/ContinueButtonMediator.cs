/*
 * Mediates the continue button: it appears when the countdown starts, its fill follows each
 * countdown update, and it hides on game end or continue. A click asks for a continue ad, and the
 * countdown is stopped and the continue disabled only when the ad is shown.
 */
using CalsaLio.Ads.API.Data;
using CalsaLio.Ads.API.Models;
using CalsaLio.Core.Signals;
using CalsaLio.Strange;

namespace CalsaLio.GameplayUI.Continue
{
    public class ContinueButtonMediator : HButtonMediator<ContinueButton>
    {
        [Inject] private IContinueTimerModel continueTimer;
        [Inject] private GameEndSignal gameEnd;
        [Inject] private GameContinueSignal gameContinue;
        [Inject] private IFullscreenAdsModel fullscreenAdsModel;

        public override void OnRegister()
        {
            base.OnRegister();

            gameEnd.AddListener(Hide);
            gameContinue.AddListener(Hide);
            continueTimer.OnStart.AddListener(Show);
            continueTimer.OnUpdate.AddListener(SetProgress);
            // Starts full and hidden until the timer's start signal shows it.
            View.SetProgress(1);
            View.Hide(false);
        }

        public override void OnRemove()
        {
            base.OnRemove();

            gameEnd.RemoveListener(Hide);
            gameContinue.RemoveListener(Hide);
            continueTimer.OnStart.RemoveListener(Show);
            continueTimer.OnUpdate.RemoveListener(SetProgress);
        }

        private void SetProgress(ContinueProgress continueProgress)
        {
            // Fill drops from 1 to 0 as the countdown runs.
            View.SetProgress(continueProgress.CountdownPercent);
        }

        protected override void OnClick()
        {
            // If the ad cannot be shown the countdown keeps running.
            if (fullscreenAdsModel.TryShowAd(AdPlacement.Continue))
            {
                continueTimer.Continue();
            }
        }
    }
}
