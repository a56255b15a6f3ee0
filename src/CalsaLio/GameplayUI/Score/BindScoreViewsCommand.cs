/*
 * Binds the score views to mediators: ScoreView needs only ScoreMediator, which already handles
 * visibility, while BestScoreView chains a separate visibility mediator.
 */
using CalsaLio.Score;
using CalsaLio.Strange;

namespace CalsaLio.GameplayUI.Score
{
    public class BindScoreViewsCommand : HBindCommand
    {
        public override void Execute()
        {
            mediationBinder.BindView<ScoreView>().ToMediator<ScoreMediator>();
            mediationBinder.BindView<BestScoreView>().ToMediator<BestScoreMediator>().ToMediator<BestScoreVisibilityMediator>();
        }
    }
}
