/*
 * Mediates the pause button: it is shown while a game or level is running and hidden on pause,
 * loss and level end. Clicking it, or the application losing focus while it is visible, dispatches
 * the pause signal.
 */
using CalsaLio.Core.Signals;
using CalsaLio.Strange;
using CalsaLio.Utils;

namespace CalsaLio.GameplayUI
{
    public class PauseButtonMediator : HButtonMediator<PauseButton>
    {
        [Inject] private GameStartSignal gameStart;
        [Inject] private GamePauseSignal gamePause;
        [Inject] private GameResumeSignal gameResume;
        [Inject] private GameContinueSignal gameContinue;
        [Inject] private GameLostSignal gameLost;
        [Inject] private NewLevelSignal newLevelSignal;
        [Inject] private EndLevelSignal endLevelSignal;

        public override void OnRegister()
        {
            base.OnRegister();

            gameStart.AddListener(Show);
            gamePause.AddListener(Hide);
            gameResume.AddListener(Show);
            gameContinue.AddListener(Show);
            gameLost.AddListener(Hide);
            newLevelSignal.AddListener(Show);
            endLevelSignal.AddListener(Hide);
            // A static event, so it must be removed in OnRemove to stop callbacks after the
            // mediator is gone.
            PauseManager.OnFocus += OnApplicationFocus;
            
            // Starts hidden until a start, resume, continue or new level signal shows it.
            View.Hide(false);
        }
        
        private void OnApplicationFocus(bool hasFocus)
        {
            // Visibility stands for active play, so focus loss pauses only then; dispatching pause
            // also hides the button, so a second focus loss does nothing.
            if (View.IsVisible && !hasFocus)
            {
                gamePause.Dispatch();
            }
        }

        protected override void OnClick() => 
            gamePause.Dispatch();

        public override void OnRemove()
        {
            base.OnRemove();
            
            gameStart.RemoveListener(Show);
            gamePause.RemoveListener(Hide);
            gameResume.RemoveListener(Show);
            gameContinue.RemoveListener(Show);
            gameLost.RemoveListener(Hide);
            newLevelSignal.RemoveListener(Show);
            endLevelSignal.RemoveListener(Hide);
            PauseManager.OnFocus -= OnApplicationFocus;
        }
    }
}
