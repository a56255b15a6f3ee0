/*
 * Registers the game-flow signals as single instances shared across contexts, and binds each
 * signal to the commands it triggers. A loss updates the game duration and counts and may show an
 * ad. A game end updates the best score, games played and currency bonus. A restart reloads
 * gameplay and resets the score, continue timer and death count, then tries a restart ad.
 */
using CalsaLio.Ads.Implementation.Commands;
using CalsaLio.Core.Models;
using CalsaLio.Core.Signals;
using CalsaLio.Economy.Bonuses.Currency.Commands;
using CalsaLio.GameplayUI.Continue.Commands;
using CalsaLio.Loader;
using CalsaLio.Score;
using CalsaLio.Statistics.Commands;
using CalsaLio.Strange;

namespace CalsaLio.Core.Commands
{
    public class BindGameSignalsCommand : HBindCommand
    {
        public override void Execute()
        {
            injectionBinder.Bind<GameStartSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<GamePauseSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<GameResumeSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<GameLostSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<GameEndSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<GameRestartSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<GameContinueSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<NewLevelSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<EndLevelSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<CurrentLevelChangeSignal>().ToSingleton().CrossContext();
            
            // Bound without CrossContext, unlike the signals above, so only this context binds the
            // game end model.
            injectionBinder.Bind<IGameEndModel>().To<GameEndModel>().ToSingleton();
            
            commandBinder.Bind<GameStartSignal>()
                .To<ResetGameplayStatisticsCommand>();
            
            // The same increment command also runs on a loss, so ending a level and losing both
            // update those counts.
            commandBinder.Bind<EndLevelSignal>()
                .To<IncrementDeathsAndLevelsCommand>();

            commandBinder.Bind<CurrentLevelChangeSignal>()
                .To<UpdateCurrentLevelCommand>();

            commandBinder.Bind<GameLostSignal>()
                .To<UpdateLastGameDurationCommand>()
                .To<IncrementDeathsAndLevelsCommand>()
                .To<TryShowDeathAdCommand>();

            commandBinder.Bind<GameEndSignal>()
                .To<UpdateBestScoreCommand>()
                .To<UpdateGamesPlayedCommand>()
                .To<RefreshCurrencyBonusStatusCommad>();

            // The death count reset here pairs with the increment in GameEndModel.TryEndGame, so
            // the count covers a single gameplay session.
            commandBinder.Bind<GameRestartSignal>()
                .To<LoadGameplayCommand>()
                .To<ResetCurrentScoreCommand>()
                .To<ResetContinueTimerCommand>()
                .To<ResetDeathsDuringGameplayCountCommand>()
                .To<TryShowRestartAdCommand>();
        }
    }
}
