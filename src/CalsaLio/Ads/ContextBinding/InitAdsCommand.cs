/*
 * Builds the real FullscreenAdsModel on a provider service and hands it to the injected
 * AdsEnabledModel. It then binds InterstitialsDisplayModel, which interstitial commands inject.
 */
using CalsaLio.Ads.API.Models;
using CalsaLio.Ads.Implementation.Models;
using CalsaLio.Ads.Implementation.Services;
using CalsaLio.Strange;

namespace CalsaLio.Ads.ContextBinding
{
	public class InitAdsCommand : HCommand
	{
		[Inject]
		private IAdsEnabledModel adsModel;

		public override void Execute()
		{
			InitAds();

			injectionBinder.Bind<InterstitialsDisplayModel>().ToSingleton().CrossContext();
		}

		private void InitAds()
		{
			IFullscreenAdsProviderService adsProviderService = new MockFullscreenAdsService();
			var fullscreenAdsModel = new FullscreenAdsModel(adsProviderService);

			// The model is built with new, so its signal properties stay null until this manual
			// injection. Skipping it would break every dispatch.
			injectionBinder.injector.Inject(fullscreenAdsModel, false);
			
			adsModel.Init(fullscreenAdsModel);
		}
	}
}
