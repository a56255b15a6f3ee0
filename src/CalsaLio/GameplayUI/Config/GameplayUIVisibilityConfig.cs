/*
 * Config asset holding visibility settings for the score and best-score displays, each seeded with
 * its own default set of flags.
 */
using CalsaLio.Config;
using UnityEngine;

namespace CalsaLio.GameplayUI.Config
{
    [CreateAssetMenu(
        menuName = "CalsaLio/UI/GameplayUIVisibilityConfig",
        fileName = "GameplayUIVisibilityConfig.asset"
    )]
    public class GameplayUIVisibilityConfig : AbstractConfig
    {
        /// <summary>
        /// Defaults apply to newly created assets; values serialized in an asset override them.
        /// </summary>
        [SerializeField] private VisibilityData bestScoreVisibilityData = VisibilityData.CreateDefaultForBestScore();
        [SerializeField] private VisibilityData scoreVisibilityData = VisibilityData.CreateDefaultForScore();

        public VisibilityData BestScoreVisibilityData => bestScoreVisibilityData;
        public VisibilityData ScoreVisibilityData => scoreVisibilityData;
    }
}
