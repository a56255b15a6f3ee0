/*
 * Handles a lost run: it records the reason, counts the death and always raises the loss signal,
 * then either starts the continue timer or ends the game. A continue offer needs the continue ad
 * enabled, a last game at least as long as the configured minimum, a ready continue ad and a timer
 * that starts.
 */
using CalsaLio.Ads.API.Data;
using CalsaLio.Ads.API.Models;
using CalsaLio.Config;
using CalsaLio.Core.Signals;
using CalsaLio.GameplayUI.Continue;
using CalsaLio.Statistics.API;
using JetBrains.Annotations;

namespace CalsaLio.Core.Models
{
    [UsedImplicitly]
    public class GameEndModel : IGameEndModel
    {
        [Inject]
        private IContinueTimerModel continueTimer;
        
        [Inject]
        private IFullscreenAdsModel fullscreenAdsModel;
        
        [Inject]
        private IConfigService configService;

        [Inject]
        private IGameplayStatistics gameplayStatistics;
        
        [Inject]
        private GameLostSignal gameLostSignal;
        
        [Inject]
        private GameEndSignal gameEndSignal;

        public string DeathReason { get; set; }

        public int DeathsDuringGameplayCount { get; set; }
        
        public void TryEndGame(string reason = null)
        {
            DeathReason = reason;
            DeathsDuringGameplayCount++;
            gameLostSignal.Dispatch();

            if (!TryShowContinueButton())
            {
                gameEndSignal.Dispatch();
            }
        }
        
        private bool TryShowContinueButton()
        {
            // && short-circuits, so the timer is started only after the config and ad checks both
            // pass.
            return ShouldShowContinue() && fullscreenAdsModel.IsAdReady(AdPlacement.Continue) && continueTimer.TryStartTimer();
        }

        private bool ShouldShowContinue()
        {
            var continueConfig = configService.GetConfig<ContinueAdConfig>();
            // Example: with a minimum of 20 and a last game of 15, no continue is offered.
            var enoughGameplayTime = gameplayStatistics.LastGameDuration >= continueConfig.ButtonMinGameplayTime;
            return continueConfig.IsAdEnabled && enoughGameplayTime;
        }
    }
}
