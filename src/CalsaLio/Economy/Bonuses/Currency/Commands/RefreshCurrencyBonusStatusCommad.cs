/*
 * Makes the currency bonus model dispatch its current readiness, so listening views show or hide.
 */
using CalsaLio.Strange;

namespace CalsaLio.Economy.Bonuses.Currency.Commands
{
    public class RefreshCurrencyBonusStatusCommad : HCommand
    {
        [Inject]
        private ICurrencyBonusModel currencyBonus;
    
        public override void Execute() => 
            currencyBonus.RefreshStatus();
    }
}
