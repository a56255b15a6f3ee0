/*
 * Registers the ads layer with the StrangeIoC context. One AdsEnabledModel singleton is bound
 * under both model interfaces, and the four signals are shared across contexts. Commands are then
 * chained to the signals so that a single dispatch fans out to timers, music, statistics and
 * rewards.
 */
using CalsaLio.Ads.API.Models;
using CalsaLio.Ads.API.Signals;
using CalsaLio.Ads.Implementation.Commands;
using CalsaLio.Ads.Implementation.Models;
using CalsaLio.Audio.Commands;
using CalsaLio.GameplayUI.Continue.Commands;
using CalsaLio.Economy.Bonuses.Currency.Commands;
using CalsaLio.Strange;

namespace CalsaLio.Ads.ContextBinding
{
	public class BindAdsCommand : HBindCommand
	{
		public override void Execute()
		{
			// Both interfaces resolve to the same instance, so an IFullscreenAdsModel consumer
			// passes through the enabled check first.
			injectionBinder.Bind<IFullscreenAdsModel>().Bind<IAdsEnabledModel>().To<AdsEnabledModel>().ToSingleton().CrossContext();

			injectionBinder.Bind<OnAdShowSignal>().ToSingleton().CrossContext();
			injectionBinder.Bind<OnAdCompleteSignal>().ToSingleton().CrossContext();
			injectionBinder.Bind<ShowCustomAdSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<OnAdClickSignal>().ToSingleton().CrossContext();

			commandBinder.Bind<OnAdShowSignal>().To<StopContinueTimerCommand>()
												.To<MuteMusicOnAdCommand>();
			// Each command in this chain receives the dispatched AdResultData through injection.
			// This is how the time, death and count records all describe the same ad.
			commandBinder.Bind<OnAdCompleteSignal>().To<UpdateLastAdTimeCommand>()
													.To<UpdateLastAdDeathCommand>()
													.To<IncrementAdsDisplayedCountCommand>()
													.To<ResumeContinueTimerCommand>()
													.To<TryContinueGameplayOnAdCommand>()
													.To<TryCollectCurrencyOnAdCommand>()
													.To<RestoreMusicAfterAdCommand>();
			commandBinder.Bind<ShowCustomAdSignal>().To<ShowCustomAdCommand>();
		}
	}
}
