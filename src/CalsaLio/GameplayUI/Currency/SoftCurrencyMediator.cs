/*
 * Shows the soft currency amount, updating on each change and hiding the view when the economy
 * config says to.
 */
using CalsaLio.Config;
using CalsaLio.Economy;
using CalsaLio.Strange;

namespace CalsaLio.GameplayUI.Currency
{
    public class SoftCurrencyMediator : HMediator<SoftCurrencyView>
    {
        [Inject] private IEconomyModel economy;
        [Inject] private IConfigService configService;
    
        public override void OnRegister()
        {
            // Later changes flow straight to the view.
            economy.OnSoftCurrency.AddListener(View.SetCurrency);
            InitializeView();
        }
        
        private void InitializeView()
        {
            var economyConfig = configService.GetConfig<EconomyConfig>();
            
            // Hiding does not stop updates, so the text stays current if the object is shown
            // again.
            if (economyConfig.shouldHideSoftCurrency)
            {
                View.Hide();
            }

            // Shows the current amount at registration, before any change event.
            View.SetCurrency(economy.SoftCurrency);
        }

        public override void OnRemove()
        {
            economy.OnSoftCurrency.RemoveListener(View.SetCurrency);
        }
    }
}
