/*
 * Drives the currency bonus button. The button stays hidden until the bonus model reports ready
 * and a currency ad is loaded. It then shows either the configured amount or, in double mode, the
 * gameplay-earned amount if that is larger. Clicking starts the ad and hides the button, and a
 * collection or a game restart also hides it.
 */
using CalsaLio.Ads.API.Data;
using CalsaLio.Ads.API.Models;
using CalsaLio.Config;
using CalsaLio.Core.Signals;
using CalsaLio.Statistics.API;
using CalsaLio.Strange;

namespace CalsaLio.Economy.Bonuses.Currency
{
    public class CurrencyBonusMediator : HButtonMediator<CurrencyBonusButton>
    {
        [Inject]
        private ICurrencyBonusModel currencyBonus;
        
        [Inject]
        private IFullscreenAdsModel fullscreenAdsModel;

        [Inject]
        private IGameplayStatistics gameplayStatistics;

        [Inject]
        private IConfigService configService;
        
        [Inject]
        private GameRestartSignal gameRestart;

        public override void OnRegister()
        {
            base.OnRegister();
            
            gameRestart.AddListener(View.Hide);
            currencyBonus.OnCollect.AddListener(OnCollectBonus);
            currencyBonus.OnStatusChanged.AddListener(RefreshView);
            
            // The button starts hidden, and only a status dispatch of true, with an ad ready, can
            // reveal it.
            View.Hide();
        }

        private void OnCollectBonus(int amount) => 
            View.Hide();

        private void RefreshView(bool isEnabled)
        {
            if (isEnabled && fullscreenAdsModel.IsAdReady(AdPlacement.Currency))
            {
                // Outside double mode gameplayAmount is 0, so ShowView picks the configured amount
                // whenever that amount is non-negative.
                var gameplayAmount = configService.GetConfig<CurrencyBonusConfig>().IsDoubleModeEnabled
                    ? gameplayStatistics.AddedGameplayCurrency
                    : 0;
                
                ShowView(currencyBonus.Amount, gameplayAmount);
            }
            else
            {
                View.Hide();
            }
        }

        private void ShowView(int configAmount, int collectedAmount)
        {
            // Ties show the plain number. With a configured amount of 50, a collected 50 shows
            // "50", while a collected 80 shows the double label carrying 80.
            if (configAmount >= collectedAmount) 
                View.Show(configAmount);
            else 
                View.ShowWithDoubleBonus(collectedAmount);
        }

        /// <summary>
        /// The button hides even if no ad was ready. The payout depends on the ad finishing, which
        /// TryCollectCurrencyOnAdCommand checks.
        /// </summary>
        protected override void OnClick()
        {
            if (fullscreenAdsModel.IsAdReady(AdPlacement.Currency))
                fullscreenAdsModel.TryShowAd(AdPlacement.Currency);
            
            View.Hide();
        }

        /// <summary>
        /// Removes the same three listeners that OnRegister added, so the model's signals no longer
        /// call back into a removed view.
        /// </summary>
        public override void OnRemove()
        {
            base.OnRemove();
            
            gameRestart.RemoveListener(View.Hide);
            currencyBonus.OnCollect.RemoveListener(OnCollectBonus);
            currencyBonus.OnStatusChanged.RemoveListener(RefreshView);
        }
    }
}
