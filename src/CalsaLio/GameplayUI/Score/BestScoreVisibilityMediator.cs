/*
 * Applies the best-score visibility settings from the config to the best score view.
 */
using CalsaLio.GameplayUI.Config;
using CalsaLio.Score;

namespace CalsaLio.GameplayUI.Score
{
    public class BestScoreVisibilityMediator : ScoreVisibilityMediator<BestScoreView>
    {
        protected override VisibilityData GetVisibility(GameplayUIVisibilityConfig config) => config.BestScoreVisibilityData;
    }
}
