/*
 * Shows or hides a score view in each game state (start, gameplay, pause, continue offer, result)
 * as the gameplay UI visibility config says; everything visible when there is no config.
 */
using CalsaLio.Config;
using CalsaLio.Core.Signals;
using CalsaLio.GameplayUI.Config;
using CalsaLio.GameplayUI.Continue;
using CalsaLio.Strange;

namespace CalsaLio.GameplayUI.Score
{
    /// <summary>
    /// Subclasses choose which VisibilityData in the config governs their view by overriding
    /// GetVisibility.
    /// </summary>
    public abstract class ScoreVisibilityMediator<T> : HMediator<T> where T : ScoreView
    {
        [Inject] private IConfigService configService;
        [Inject] private GameStartSignal gameStart;
        [Inject] private GamePauseSignal gamePause;
        [Inject] private GameResumeSignal gameResume;
        [Inject] private GameContinueSignal gameContinue;
        [Inject] private GameEndSignal gameEnd;
        [Inject] private GameRestartSignal gameRestart;
        [Inject] private OnContinueStartSignal continueStart;

        /// <summary>
        /// Rules are read once at registration; the value is null when the config is missing, which
        /// makes the view visible in every state.
        /// </summary>
        private VisibilityData visibility;

        protected abstract VisibilityData GetVisibility(GameplayUIVisibilityConfig config);

        public override void OnRegister()
        {
            var config = configService.GetConfig<GameplayUIVisibilityConfig>();
            // GetVisibility only ever receives a non-null config; if it returns null, that also
            // means the view is always visible.
            visibility = config != null ? GetVisibility(config) : null;

            // Start, resume and continue all lead to the gameplay state; the continue-offer state
            // comes from OnContinueStartSignal, not GameContinueSignal.
            gameStart.AddListener(SetGameplayState);
            gameResume.AddListener(SetGameplayState);
            gameContinue.AddListener(SetGameplayState);
            gamePause.AddListener(SetPauseState);
            continueStart.AddListener(SetContinueState);
            gameEnd.AddListener(SetResultState);
            // A restart returns the view to its start-state visibility.
            gameRestart.AddListener(SetStartState);

            // Applies the start state at once, so the view has a defined visibility before any
            // signal arrives.
            SetStartState();
        }

        public override void OnRemove()
        {
            // Removes the same seven listeners that OnRegister adds; keep both lists matched when
            // adding a state.
            gameStart.RemoveListener(SetGameplayState);
            gameResume.RemoveListener(SetGameplayState);
            gameContinue.RemoveListener(SetGameplayState);
            gamePause.RemoveListener(SetPauseState);
            continueStart.RemoveListener(SetContinueState);
            gameEnd.RemoveListener(SetResultState);
            gameRestart.RemoveListener(SetStartState);
        }

        private void SetStartState() => SetVisible(visibility == null || visibility.IsVisibleStart);

        private void SetGameplayState() => SetVisible(visibility == null || visibility.IsVisibleGameplay);

        private void SetPauseState() => SetVisible(visibility == null || visibility.IsVisiblePause);

        private void SetContinueState() => SetVisible(visibility == null || visibility.IsVisibleContinue);

        private void SetResultState() => SetVisible(visibility == null || visibility.IsVisibleResult);

        private void SetVisible(bool isVisible)
        {
            // Skips the call when View is null, so a signal arriving without a view does nothing.
            if (View != null)
            {
                View.SetVisible(isVisible);
            }
        }
    }
}
