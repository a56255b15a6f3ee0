/*
 * Keeps the current score in memory and the best score in HPlayerPrefs, dispatching a signal on
 * each change.
 */
using JetBrains.Annotations;
using CalsaLio.Utils.PlayerPrefs;

namespace CalsaLio.Score
{
	[UsedImplicitly]
	public class ScoreModel : IScoreModel
	{
		private const string BEST_SCORE_KEY = "CalsaLio.Game.BestScore";
		
		private int currentScore;
		
		[Inject]
		public OnCurrentScoreChangeSignal OnCurrentScoreChange { get; private set; }
		[Inject]
		public OnBestScoreChangeSignal OnBestScoreChange { get; private set; }
		
		public int CurrentScore
		{
			get { return currentScore; }
			set
			{
				currentScore = value;
				OnCurrentScoreChange.Dispatch(value);
			}
		}
		
		public int BestScore
		{
			get { return HPlayerPrefs.GetInt(BEST_SCORE_KEY); }
			private set
			{
				HPlayerPrefs.SetInt(BEST_SCORE_KEY, value);
				OnBestScoreChange.Dispatch(value);
			}
		}
		
		public bool TryUpdateBestScore()
		{
			// Only a strictly higher score counts. A current score of 120 over a best of 100 saves
			// 120 and returns true; a tie returns false.
			if (CurrentScore > BestScore)
			{
				BestScore = CurrentScore;
				return true;
			}
			
			return false;
		}
	}
}
