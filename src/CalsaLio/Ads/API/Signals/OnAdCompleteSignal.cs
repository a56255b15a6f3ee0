/*
 * Signal carrying an AdResultData; BindAdsCommand chains the pacing, statistics and music commands
 * onto it.
 */
using CalsaLio.Ads.API.Data;
using CalsaLio.Strange;

namespace CalsaLio.Ads.API.Signals
{
	public class OnAdCompleteSignal : HSignal<AdResultData> { }
}
