/*
 * Shows the saved best score at registration and refreshes the view whenever the best-score signal
 * fires.
 */
using CalsaLio.Strange;

namespace CalsaLio.Score
{
	public class BestScoreMediator : HMediator<BestScoreView>
	{
		[Inject]
		private IScoreModel score;
		
		public override void OnRegister()
		{
			score.OnBestScoreChange.AddListener(View.SetScore);
			View.SetScore(score.BestScore);
		}
		
		public override void OnRemove()
		{
			score.OnBestScoreChange.RemoveListener(View.SetScore);
		}
	}
}
