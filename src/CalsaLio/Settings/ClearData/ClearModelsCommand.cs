/*
 * Command that resets the loaded configs and clears the fullscreen ads model's callbacks.
 */
using CalsaLio.Ads.API.Models;
using CalsaLio.Config;
using CalsaLio.Strange;

namespace CalsaLio.Settings.ClearData
{
	public class ClearModelsCommand : HCommand
	{
		[Inject]
		private IConfigService configService;
		[Inject]
		private IFullscreenAdsModel fullscreenAdsModel;

		public override void Execute()
		{
			configService.ResetConfigs();
			fullscreenAdsModel.ResetCallbacks();
		}
	}
}
