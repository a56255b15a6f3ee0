/*
 * Binds three views to their mediators when they register in a scene: the soft currency icon, the
 * soft currency view and the currency bonus button.
 */
using CalsaLio.Economy.Currency;
using CalsaLio.GameplayUI.Currency;
using CalsaLio.Strange;

namespace CalsaLio.Economy.Bonuses.Currency.Commands
{
    public class BindCurrencyViewsCommand : HBindCommand
    {
        public override void Execute()
        {
            mediationBinder
                .BindView<SoftCurrencyIcon>()
                .ToMediator<SoftCurrencyIconMediator>();
            
            mediationBinder
                .BindView<SoftCurrencyView>()
                .ToMediator<SoftCurrencyMediator>();

            // CurrencyBonusMediator shows or hides this button according to the status signal of
            // the bonus model.
            mediationBinder
                .BindView<CurrencyBonusButton>()
                .ToMediator<CurrencyBonusMediator>();
        }
    }
}
