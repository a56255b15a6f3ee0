/*
 * Answers whether a customization item is offered as a bonus. It does this by delegating entirely
 * to the injected retention bonus model.
 */
using CalsaLio.API;
using CalsaLio.Economy.Bonuses.Api;
using JetBrains.Annotations;

namespace CalsaLio.Economy.Bonuses
{
    [UsedImplicitly]
    public class BonusesModel : IBonusesModel
    {
        [Inject]
        private IRetentionBonusModel retentionBonusModel;
        
        public bool IsItemInBonuses(CustomizationID id) => 
            retentionBonusModel.IsItemInBonus(id);
    }
}
