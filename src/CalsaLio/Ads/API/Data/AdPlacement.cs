/*
 * Names the spots in the game where an ad can be requested.
 */
namespace CalsaLio.Ads.API.Data
{
    public enum AdPlacement
    {
        Continue,
        Currency,
        Custom,
        Death,
        Restart,
        SpeedUpWordTimer
    }
}
