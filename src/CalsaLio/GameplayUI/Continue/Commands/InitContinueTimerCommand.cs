/*
 * Initializes the shared continue timer, which must happen before the timer is started.
 */
using CalsaLio.Strange;

namespace CalsaLio.GameplayUI.Continue.Commands
{
    public class InitContinueTimerCommand : HCommand
    {
        [Inject] private IContinueTimerModel continueTimer;

        public override void Execute()
        {
            continueTimer.Init();
        }
    }
}
