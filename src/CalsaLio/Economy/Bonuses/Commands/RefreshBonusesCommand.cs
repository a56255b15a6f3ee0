using CalsaLio.Economy.Bonuses.Api;
using CalsaLio.Strange;

namespace CalsaLio.Economy.Bonuses.Commands
{
    /// <summary>
    /// Call this command when you need to refresh bonuses state
    /// </summary>
    public class RefreshBonusesCommand : HCommand
    {
        [Inject]
        private IRetentionBonusModel retentionBonusModel;
        
        public override void Execute() => 
            retentionBonusModel.Refresh(true);
    }
}
