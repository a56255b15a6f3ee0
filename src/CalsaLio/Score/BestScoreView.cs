/*
 * Formats the best score with the inspector pattern, so by default 1500 becomes "Best 1500".
 */
using UnityEngine;
using CalsaLio.GameplayUI.Score;

namespace CalsaLio.Score
{
	public class BestScoreView : ScoreView
	{
		[SerializeField]
		private string bestScorePattern = "Best {0:0}";
		
		public void SetScore(int score)
		{
			string text = string.Format(bestScorePattern, score);
			SetText(text);
		}
	}
}
