/*
 * Immutable payload of a finished ad: the placement, its outcome and the provider id.
 */
namespace CalsaLio.Ads.API.Data
{
	public class AdResultData
	{
		public readonly AdPlacement placement;
		public readonly AdResult result;
		public readonly string provider;

		public AdResultData(AdPlacement placement, AdResult result, string provider)
		{
			this.placement = placement;
			this.result = result;
			this.provider = provider;
		}
	}
}
