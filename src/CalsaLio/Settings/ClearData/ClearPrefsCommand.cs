/*
 * Wipes all HPlayerPrefs but keeps the ads-enabled choice. The choice is read before DeleteAll and
 * written back after it, so this order must stay.
 */
using CalsaLio.Ads.API.Models;
using CalsaLio.Strange;
using CalsaLio.Utils.PlayerPrefs;

namespace CalsaLio.Settings.ClearData
{
	public class ClearPrefsCommand : HCommand
	{
		[Inject]
		private IAdsEnabledModel adsEnabledModel;
		
		public override void Execute()
		{
			bool isAdsEnabled = adsEnabledModel.AreAdsEnabled;
			HPlayerPrefs.DeleteAll();
			adsEnabledModel.EnableAds(isAdsEnabled);
		}
	}
}
