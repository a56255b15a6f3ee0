/*
 * Collecting strategy for item bonuses: unlocks the bonus's customization item and makes it the
 * active one.
 */
using CalsaLio.Economy.Bonuses.RetentionBonus.Data;

namespace CalsaLio.Economy.Bonuses.RetentionBonus.Strategies
{
    public class CollectItemRetentionBonus : ICollectBonus
    {
        public void Collect(IBonusData bonusData, IEconomyModel economy)
        {
            // Any other kind of bonus data is ignored.
            if(bonusData is ItemBonusData itemData)
            {
                var customizationID = itemData.customizationID;
                economy.UnlockCustomizationItem(customizationID);
                economy.SetActiveCustomizationItem(customizationID);
            }
        }
    }
}
