/*
 * Resumes the continue countdown, or ends the game when no continue ad is ready. It does nothing
 * unless the timer is already on, so it only acts where a countdown was started and then stopped.
 */
using CalsaLio.Ads.API;
using CalsaLio.Ads.API.Data;
using CalsaLio.Ads.API.Models;
using CalsaLio.Core.Signals;
using CalsaLio.Strange;

namespace CalsaLio.GameplayUI.Continue.Commands
{

    public class ResumeContinueTimerCommand : HCommand
    {
        [Inject] private IContinueTimerModel continueTimer;
        [Inject] private GameEndSignal gameEnd;
        [Inject] private IFullscreenAdsModel fullscreenAdsModel;
        
        public override void Execute()
        {
            // The timer is off before a countdown starts and after a continue or skip, so nothing
            // is resumed then.
            if (!continueTimer.IsOn)
            {
                return;
            }

            // Without a ready ad the continue offer cannot be honoured, so the game ends instead
            // of restarting the countdown.
            if (fullscreenAdsModel.IsAdReady(AdPlacement.Continue))
            {
                continueTimer.TryStartTimer();
            }
            else
            {
                gameEnd.Dispatch();
            }
        }
    }
}
