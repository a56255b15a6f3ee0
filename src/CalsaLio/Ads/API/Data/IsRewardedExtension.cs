/*
 * Sorts placements into rewarded and interstitial kinds for the pacing and statistics code. The
 * two lists do not overlap, so a placement is never both. Any placement in neither switch counts
 * as neither, and the per-kind statistics skip it.
 */
namespace CalsaLio.Ads.API.Data
{
    public static class IsRewardedExtension
    {
        public static bool IsRewarded(this AdPlacement placement)
        {
            switch (placement)
            {
                case AdPlacement.Continue:
                case AdPlacement.Currency:
                case AdPlacement.SpeedUpWordTimer:
                case AdPlacement.Custom:
                    return true;
                default:
                    return false;
            }
        }

        public static bool IsInterstitial(this AdPlacement placement)
        {
            switch (placement)
            {
                case AdPlacement.Death:
                case AdPlacement.Restart:
                    return true;
                default:
                    return false;
            }
        }
    }
}
