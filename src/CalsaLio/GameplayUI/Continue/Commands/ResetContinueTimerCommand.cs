/*
 * Resets the shared continue timer so a continue can be offered again.
 */
using CalsaLio.Strange;

namespace CalsaLio.GameplayUI.Continue.Commands
{
    public class ResetContinueTimerCommand : HCommand
    {
        [Inject] private IContinueTimerModel continueTimer;

        public override void Execute()
        {
            continueTimer.Reset();
        }
    }
}
