/*
 * Signal carrying an AdShowData that FullscreenAdsModel dispatches when the provider reports a
 * click.
 */
using CalsaLio.Ads.API.Data;
using CalsaLio.Strange;

namespace CalsaLio.Ads.API.Signals
{
	public class OnAdClickSignal : HSignal<AdShowData> { }
}
