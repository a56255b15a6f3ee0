/*
 * Mediates the customization bottom-menu button, hiding it when the economy has no customization
 * items and otherwise showing the retention-bonus look when a bonus is ready. It refreshes on
 * registration, on each re-enable of the view and on each economy-config change. Retention timer
 * ticks go straight to the view, and a click opens the customization window.
 */
using CalsaLio.Config;
using CalsaLio.Core.Signals;
using CalsaLio.Economy;
using CalsaLio.Economy.Bonuses.Api;
using CalsaLio.Economy.Customization;
using CalsaLio.Strange;
using CalsaLio.Windows.Factory;
using UnityEngine;

namespace CalsaLio.GameplayUI.BottomMenu
{
    public class CustomizationButtonMediator : HButtonMediator<CustomizationButton>
    {
        [Inject] private WindowFactory windowFactory;
        [Inject] private IEconomyModel economy;
        [Inject] private IRetentionBonusModel retentionModel;
        [Inject] private IConfigService configService;
        
        public override void OnRegister()
        {
            base.OnRegister();

            // Every timer tick passes its remaining seconds to the view, which switches look only
            // at zero.
            retentionModel.OnTimerUpdate.AddListener(View.SetBonusSecondsLeft);
            View.OnEnableView += RefreshView;
            
            var economyConfig = configService.GetConfig<EconomyConfig>();
            if (economyConfig != null)
            {
                economyConfig.OnChanged += OnChangeEconomyConfig;
            }
            
            // Sets the correct state immediately rather than waiting for the first timer tick or
            // config change.
            RefreshView();
        }

        private void OnChangeEconomyConfig(AbstractConfig economyConfig)
        {
            RefreshView();
        }

        private void RefreshView()
        {
            // Without customization items the button is turned off and the bonus check is skipped.
            if(!economy.HasCustomizationItems())
            {
                View.IsButtonActive = false;
                return;
            }
            
            // A bonus is claimable only if bonus data exists and its countdown has reached zero.
            var canClaim = retentionModel.GetBonusData() != null && retentionModel.SecondsToCollect == 0;
            View.TrySetBonusToCollect(canClaim);
        }

        protected override void OnClick() =>
            windowFactory.CreateWindow<CustomizationWindow, CustomizationWindowConstructor>().Show();

        public override void OnRemove()
        {
            base.OnRemove();
            
            // Undoes every subscription from OnRegister so the removed mediator receives no more
            // callbacks.
            retentionModel.OnTimerUpdate.RemoveListener(View.SetBonusSecondsLeft);
            View.OnEnableView -= RefreshView;
            
            var economyConfig = configService.GetConfig<EconomyConfig>();
            if (economyConfig != null)
            {
                economyConfig.OnChanged -= OnChangeEconomyConfig;
            }
        }
    }
}
