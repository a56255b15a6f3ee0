/*
 * Signal carrying an AdShowData, dispatched after the provider accepts a show request.
 */
using CalsaLio.Ads.API.Data;
using CalsaLio.Strange;

namespace CalsaLio.Ads.API.Signals
{
	public class OnAdShowSignal : HSignal<AdShowData> { }
}
