/*
 * Carries the bonus amount to the window factory. Its Construct call reads both injected services
 * and fills the window with the amount, the soft currency icon and the visuals config.
 */
using CalsaLio.Config;
using CalsaLio.Strange;
using CalsaLio.Windows.Factory;

namespace CalsaLio.Economy.Bonuses.Currency
{
    public class CurrencyBonusWindowConstructor : IWindowConstructor<CurrencyBonusWindow>
    {
        [Inject]
        private IConfigService configService;
        
        [Inject]
        private IEconomyModel economyModel;

        private readonly int amount;

        public CurrencyBonusWindowConstructor(int amount) => 
            this.amount = amount;

        public void Construct(CurrencyBonusWindow window)
        {
            var animationConfig = configService.GetConfig<CurrencyBonusVisualsConfig>();
            var currencyIcon = economyModel.SoftCurrencyIcon;
            
            window.Build(amount, currencyIcon, animationConfig);
        }
    }
}
