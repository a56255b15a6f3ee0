/*
 * Creates and shows the currency bonus window for the collected amount, which arrives as the int
 * payload of CollectCurrencyBonusSignal.
 */
using CalsaLio.Strange;
using CalsaLio.Windows.Factory;

namespace CalsaLio.Economy.Bonuses.Currency.Commands
{
    public class ShowCurrencyBonusWindowCommand : HCommand
    {
        [Inject]
        private int amount;
        
        [Inject]
        private WindowFactory windowFactory;
        
        public override void Execute()
        {
            // The constructor later fills the window with this amount, the currency icon and the
            // visuals config.
            var constructor = new CurrencyBonusWindowConstructor(amount);
            windowFactory.CreateWindow<CurrencyBonusWindow, CurrencyBonusWindowConstructor>(constructor).Show();
        }
    }
}
