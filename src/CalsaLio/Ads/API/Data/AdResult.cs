/*
 * Outcome of a shown ad; only Finished counts as watched.
 */
namespace CalsaLio.Ads.API.Data
{
    public enum AdResult
    {
        Finished,
        Skipped,
        Failed
    }
}
