/*
 * Collects the currency bonus only after an ad for the currency placement has finished. Other
 * placements, and any result other than Finished, are ignored.
 */
using CalsaLio.Ads.API.Data;
using CalsaLio.Strange;

namespace CalsaLio.Economy.Bonuses.Currency.Commands
{
    public class TryCollectCurrencyOnAdCommand : HCommand
    {
        [Inject]
        private AdResultData resultData;
        
        [Inject]
        private ICurrencyBonusModel currencyBonus;
        
        public override void Execute()
        {
            if (resultData.placement == AdPlacement.Currency && resultData.result == AdResult.Finished) 
                currencyBonus.Collect();
        }
    }
}
