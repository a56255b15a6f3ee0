/*
 * Counts aircraft landed in the current level and keeps a running overall score that is persisted.
 * Add and Reset change the static LevelScore and report it alongside the level's landing target.
 * UpdateOverall folds the level score into the overall total, pushes it to the platform and writes
 * it to the save. LoadSave should run before the first UpdateOverall, otherwise the total starts
 * from zero and replaces the saved value.
 */
using CalsaLio.API;
using Planes.CoreModules;
using Planes.Game;
using Planes.Save;

namespace Planes.Game.Score
{
    public class ScoreController
    {
        public static int LevelScore { get; private set; }
        public event System.Action<int, int> OnLevelScoreUpdate;
        public event System.Action<int> OnTotalScoreUpdate;

        private int overallScore;

        /// <summary>
        /// Only the per-level count is cleared; overallScore carries over.
        /// </summary>
        public void Reset()
        {
            LevelScore = 0;
            UpdateScore();
        }

        public void Add()
        {
            LevelScore++;
            UpdateScore();
        }

        public void UpdateScore()
        {
            OnLevelScoreUpdate?.Invoke(LevelScore, 
                Core.Game.LevelController.LvlData.AircraftsToLandCount);
        }

        /// <summary>
        /// LevelScore is not reset here, so calling this twice for one level adds it twice.
        /// </summary>
        public void UpdateOverall(bool isLvlCompleted = true)
        {
            if (isLvlCompleted)
            {
                // Example: LevelBonus 5 and LevelScore 3 add 8. A failed level adds only the 3.
                overallScore += Core.Game.LevelController.LvlData.LevelBonus + LevelScore;
            }
            else
            {
                overallScore += LevelScore;
            }
            OnTotalScoreUpdate?.Invoke(overallScore);

            HApi.Gameplay.SetCurrentScore(overallScore);
            HApi.Gameplay.UpdateBestScore();
            Save();
        }

        private void Save()
        {
            PlanesSave save = HApi.Gameplay.GetCustomSave<PlanesSave>();
            save.OverallScore = overallScore;
            HApi.Gameplay.SetCustomSave<PlanesSave>(save);
        }

        public void LoadSave()
        {
            PlanesSave save = HApi.Gameplay.GetCustomSave<PlanesSave>();
            overallScore = save.OverallScore;
            OnTotalScoreUpdate?.Invoke(overallScore);
        }
    }
}
