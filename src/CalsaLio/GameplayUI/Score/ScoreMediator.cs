/*
 * Shows the current score as it changes.
 */
using CalsaLio.GameplayUI.Config;
using CalsaLio.Score;

namespace CalsaLio.GameplayUI.Score
{
    public class ScoreMediator : ScoreVisibilityMediator<ScoreView>
    {
        [Inject] private IScoreModel score;
        [Inject] private OnCurrentScoreChangeSignal currentScoreChange;

        protected override VisibilityData GetVisibility(GameplayUIVisibilityConfig config) => config.ScoreVisibilityData;

        public override void OnRegister()
        {
            // Runs the base registration first, so the visibility listeners exist and the
            // start-state visibility is set before the text is filled.
            base.OnRegister();
            currentScoreChange.AddListener(SetScore);
            // Fills the text at once, so the view shows the score before the first change signal
            // arrives.
            SetScore(score.CurrentScore);
        }

        public override void OnRemove()
        {
            base.OnRemove();
            currentScoreChange.RemoveListener(SetScore);
        }

        private void SetScore(int value)
        {
            // The "0" format writes the integer with no separators; for example, 1250 shows as
            // 1250.
            View.SetText(value.ToString("0"));
        }
    }
}
