/*
 * Core dependency context: binds shared models and signals, then wires three startup phases.
 * Binding commands register each feature's services, post-binding commands initialise them, and
 * launch commands count the session and load the gameplay UI and gameplay. Each InSequence chain
 * runs its commands in the listed order.
 */
using CalsaLio.Ads.ContextBinding;
using CalsaLio.API.Commands;
using CalsaLio.Audio.Commands;
using CalsaLio.Config;
using CalsaLio.Core.Commands;
using CalsaLio.Economy;
using CalsaLio.Economy.Bonuses.Currency.Commands;
using CalsaLio.Economy.Bonuses.RetentionBonus.Commands;
using CalsaLio.GameplayUI.Continue.Commands;
using CalsaLio.GameplayUI.TopBar;
using CalsaLio.Leaderboards.ContextBinding;
using CalsaLio.Loader;
using CalsaLio.Profile;
using CalsaLio.Profile.Avatars;
using CalsaLio.Save;
using CalsaLio.Score;
using CalsaLio.Statistics.Commands;
using CalsaLio.Strange;
using CalsaLio.Settings.ClearData;
using UnityEngine;

namespace CalsaLio.Core
{
    public class CoreContext : HContext
    {
        public CoreContext(MonoBehaviour view) : base(view)
        {
        }

        protected override void mapBindings()
        {
            Debug.Log("[CoreContext] mapBindings()");
            
            injectionBinder.Bind<IProfileModel>().To<ProfileModel>().ToSingleton().CrossContext();
            injectionBinder.Bind<Profile.Nicknames.NicknameChangedSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<AvatarChangedSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<ICustomSaveModel>().To<CustomSaveModel>().ToSingleton().CrossContext();
            // FindObjectOfType runs once, at binding time, so an AvatarsFactory must already be in
            // a loaded scene; the object found, or null, is what gets injected.
            injectionBinder.Bind<AvatarsFactory>().ToValue(Object.FindObjectOfType<AvatarsFactory>()).CrossContext();
            
            injectionBinder.Bind<ClearDataSignal>().ToSingleton().CrossContext();
            // Runs one after another: coroutines are cleared first, then prefs, then models.
            commandBinder.Bind<ClearDataSignal>().To<ClearCoroutinesCommand>().To<ClearPrefsCommand>().To<ClearModelsCommand>().InSequence();
            
            injectionBinder.Bind<ToggleTopBarVisibilitySignal>().ToSingleton().CrossContext();
            
            // Runs each feature's bind command one at a time, in the listed order.
            commandBinder.Bind<HMapContextBindingsSignal>()
                .To<BindAudioCommand>()
                .To<BindStatisticsCommand>()
                .To<BindConfigCommand>()
                .To<BindCoreLeaderboardsCommand>()
                .To<BindScoreCommand>()
                .To<BindContinueCommand>()
                .To<BindAdsCommand>()
                .To<BindGameSignalsCommand>()
                .To<BindCoreEconomyCommand>()
                .InSequence();

            // The sleep timeout and window context come first, and config loads before the
            // continue timer, economy, bonuses, profile, audio and ads are initialised.
            commandBinder.Bind<HPostContextBindingsSignal>()
                .To<SetSleepTimeoutCommand>()
                .To<Windows.Commands.StartWindowContextCommand>()
                .To<InitConfigCommand>()
                .To<InitContinueTimerCommand>()
                .To<InitEconomyCommand>()
                .To<InitCurrencyBonusCommand>()
                .To<InitRetentionBonusCommand>()
                .To<InitProfileCommand>()
                .To<InitAudioCommand>()
                .To<InitAdsCommand>()
                .To<InitHApiCommand>()
                .InSequence();
            
            // The reset steps after LoadGameplayCommand also run on restart, so a first launch
            // sets the score and continue timer the same way.
            commandBinder.Bind<HLaunchContextSignal>()
                .To<UpdateSessionsCountCommand>()
                .To<LoadGameplayUICommand>()
                .To<LoadGameplayCommand>()
                .To<ResetCurrentScoreCommand>()
                .To<ResetContinueTimerCommand>()
                .InSequence();
        }
    }
}
