/*
 * Clears the game end model's death count; runs on restart, so each new game counts deaths from
 * zero.
 */
using CalsaLio.Core.Models;
using CalsaLio.Strange;

namespace CalsaLio.Core.Commands
{
    public class ResetDeathsDuringGameplayCountCommand : HCommand
    {
        [Inject]
        private IGameEndModel gameEndModel;

        public override void Execute()
        {
            gameEndModel.DeathsDuringGameplayCount = 0;
        }
    }
}
