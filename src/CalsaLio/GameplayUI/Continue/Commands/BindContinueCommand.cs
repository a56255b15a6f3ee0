/*
 * Registers the continue-flow signals and the continue timer model as cross-context singletons,
 * and routes the complete signal to its handler command.
 */
using CalsaLio.Strange;

namespace CalsaLio.GameplayUI.Continue.Commands
{
    public class BindContinueCommand : HBindCommand
    {
        public override void Execute()
        {
            injectionBinder.Bind<OnContinueStartSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<OnContinueUpdateSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<OnContinueCompleteSignal>().ToSingleton().CrossContext();
            // A single timer model is shared, so every mediator and command sees the same timer
            // state.
            injectionBinder.Bind<IContinueTimerModel>().To<ContinueTimerModel>().ToSingleton().CrossContext();
            
            // When the countdown ends, HandleContinueCompleteCommand ends the game.
            commandBinder.Bind<OnContinueCompleteSignal>().To<HandleContinueCompleteCommand>();
        }
    }
}
