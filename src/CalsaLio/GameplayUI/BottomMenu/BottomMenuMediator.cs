/*
 * Connects game lifecycle signals to BottomMenuView states: start, resume and continue show the
 * gameplay buttons, while pause, end, restart and continue-start each pick their own set.
 */
using CalsaLio.GameplayUI.Continue;
using CalsaLio.Core.Signals;
using CalsaLio.Strange;

namespace CalsaLio.GameplayUI.BottomMenu
{
    public class BottomMenuMediator : HMediator<BottomMenuView>
    {
        [Inject] private OnContinueStartSignal continueStart;
        
        [Inject] private GameStartSignal gameStart;
        [Inject] private GamePauseSignal gamePause;
        [Inject] private GameResumeSignal gameResume;
        [Inject] private GameEndSignal gameEnd;
        [Inject] private GameRestartSignal gameRestart;
        [Inject] private GameContinueSignal gameContinue;

        public override void OnRegister()
        {
            // Hides every button without animation first, so the start-state coroutine finds no
            // active buttons and shows the start set with a zero hide wait.
            View.Hide(shouldAnimate: false);
            View.SetStartState();
            
            gameStart.AddListener(View.SetGameplayState);
            gamePause.AddListener(View.SetPauseState);
            gameResume.AddListener(View.SetGameplayState);
            gameEnd.AddListener(View.SetResultState);
            gameRestart.AddListener(View.SetRestartState);
            gameContinue.AddListener(View.SetGameplayState);
            continueStart.AddListener(View.SetContinueState);
        }
        
        public override void OnRemove()
        {
            // Removes exactly the handlers added in OnRegister, so signals stop reaching the view
            // once the mediator is removed.
            gameStart.RemoveListener(View.SetGameplayState);
            gamePause.RemoveListener(View.SetPauseState);
            gameResume.RemoveListener(View.SetGameplayState);
            gameEnd.RemoveListener(View.SetResultState);
            gameRestart.RemoveListener(View.SetRestartState);
            gameContinue.RemoveListener(View.SetGameplayState);
            continueStart.RemoveListener(View.SetContinueState);
        }
    }
}
