/*
 * Ends the game by dispatching the game end signal, run when the continue countdown completes.
 */
using CalsaLio.Core.Signals;
using CalsaLio.Strange;

namespace CalsaLio.GameplayUI.Continue.Commands
{
    public class HandleContinueCompleteCommand : HCommand
    {
        [Inject] private GameEndSignal gameEnd;
        
        public override void Execute()
        {
            gameEnd.Dispatch();
        }
    }
}
