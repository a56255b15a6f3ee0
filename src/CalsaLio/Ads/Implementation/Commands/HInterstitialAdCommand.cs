/*
 * Base class for commands that try an interstitial. A subclass supplies the placement and the
 * config flag. The display model is asked only when that flag is on; otherwise the command does
 * nothing.
 */
using CalsaLio.Ads.API.Data;
using CalsaLio.Ads.Implementation.Configs;
using CalsaLio.Ads.Implementation.Models;
using CalsaLio.Config;
using CalsaLio.Strange;

namespace CalsaLio.Ads.Implementation.Commands
{
	public abstract class HInterstitialAdCommand : HCommand
	{
		[Inject]
		protected IConfigService configService;

		[Inject]
		protected InterstitialsDisplayModel interstitialsDisplayModel;
		
		/// <summary>
		/// The config is fetched on every access, so the flag read matches the current config.
		/// </summary>
		protected InterstitialAdsConfig Config => configService.GetConfig<InterstitialAdsConfig>();

		public override void Execute()
		{
			if (AdEnabled)
			{
				interstitialsDisplayModel.TryShowAd(AdPlacement, null);
			}     
		}

		protected abstract AdPlacement AdPlacement { get; }
		
		protected abstract bool AdEnabled { get; }
	}
}
