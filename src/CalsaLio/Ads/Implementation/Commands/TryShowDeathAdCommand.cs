/*
 * Tries the Death interstitial, gated by the config's death-ad flag.
 */
using CalsaLio.Ads.API.Data;
using CalsaLio.Ads.Implementation.Configs;

namespace CalsaLio.Ads.Implementation.Commands
{
    public class TryShowDeathAdCommand : HInterstitialAdCommand
    {
        protected override AdPlacement AdPlacement => AdPlacement.Death;

        protected override bool AdEnabled => Config.IsDeathAdEnabled;
    }
}
