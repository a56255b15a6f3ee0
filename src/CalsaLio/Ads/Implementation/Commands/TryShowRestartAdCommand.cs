/*
 * Tries the Restart interstitial, gated by the config's restart-ad flag.
 */
using CalsaLio.Ads.API.Data;
using CalsaLio.Ads.Implementation.Configs;

namespace CalsaLio.Ads.Implementation.Commands
{
    public class TryShowRestartAdCommand : HInterstitialAdCommand
    {
        protected override AdPlacement AdPlacement => AdPlacement.Restart;
        
        protected override bool AdEnabled => Config.IsRestartAdEnabled;
    }
}
