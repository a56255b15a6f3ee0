/*
 * Immutable payload naming the placement and provider of a shown or clicked ad.
 */
namespace CalsaLio.Ads.API.Data
{
	public class AdShowData
	{
		public readonly AdPlacement placement;
		public readonly string provider;

		public AdShowData(AdPlacement placement, string provider)
		{
			this.placement = placement;
			this.provider = provider;
		}
	}
}
