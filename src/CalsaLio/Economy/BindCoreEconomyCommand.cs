/*
 * Registers the economy layer with the injection container and wires several signals to commands.
 * Signals and models are bound as singletons shared across contexts, so every context that injects
 * one of them receives the same instance, and the models hold game-wide state. When a signal is
 * dispatched, each command bound to it runs.
 */
using CalsaLio.Economy.Bonuses;
using CalsaLio.Economy.Bonuses.Api;
using CalsaLio.Economy.Bonuses.Currency;
using CalsaLio.Economy.Bonuses.RetentionBonus;
using CalsaLio.Economy.Currency;
using CalsaLio.Economy.Customization;
using CalsaLio.Strange;
using CalsaLio.Statistics.Commands;

namespace CalsaLio.Economy
{
    public class BindCoreEconomyCommand : HBindCommand
    {
        public override void Execute()
        {
            injectionBinder.Bind<OnSoftCurrencySignal>().ToSingleton().CrossContext();

            injectionBinder.Bind<OnCustomizationActivatedSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<OnCustomizationUnlockedSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<OnCustomizationUnlockFailedSignal>().ToSingleton().CrossContext();

            injectionBinder.Bind<OnCurrencyBonusStatusSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<RetentionBonusTimerUpdateSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<RetentionBonusChangedSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<RetentionBonusCollectedSignal>().ToSingleton().CrossContext();

            injectionBinder.Bind<IEconomyModel>().To<EconomyModel>().ToSingleton().CrossContext();
            injectionBinder.Bind<IRetentionBonusModel>().To<RetentionBonusModel>().ToSingleton().CrossContext();
            injectionBinder.Bind<ICurrencyBonusModel>().To<CurrencyBonusModel>().ToSingleton().CrossContext();
            injectionBinder.Bind<IBonusesModel>().To<BonusesModel>().ToSingleton().CrossContext();

            // Claiming a retention bonus first adds to the claimed-bonus statistic and then opens
            // the bonus window.
            commandBinder
                .Bind<RetentionBonusCollectedSignal>()
                    .To<CalsaLio.Economy.Bonuses.RetentionBonus.Commands.IncrementRetentionBonusClaimedCommand>()
                    .To<CalsaLio.Economy.Bonuses.Commands.OpenBonusWindowCommand>();

            // Both commands inject an int, and that int is the signal's payload. The first adds it
            // to soft currency and the second shows it as the window amount.
            commandBinder
                .Bind<CollectCurrencyBonusSignal>()
                    .To<Bonuses.Currency.Commands.CollectCurrencyBonusCommand>()
                    .To<Bonuses.Currency.Commands.ShowCurrencyBonusWindowCommand>();

            // Unlocking a customization makes the retention bonus model refresh its state.
            commandBinder
                .Bind<OnCustomizationUnlockedSignal>()
                    .To<Bonuses.Commands.RefreshBonusesCommand>();
            
            // Each soft currency signal is forwarded to the command that updates gameplay
            // statistics.
            commandBinder
                .Bind<OnSoftCurrencySignal>()
                    .To<UpdateGameplayStatisticsCurrencyCommand>();
        }
    }
}
