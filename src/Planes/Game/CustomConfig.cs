/*
 * Holds game-wide tuning data as an editor-created asset exposed through read-only properties. It
 * covers skip-button thresholds, the aircraft spawn interval, a soft-currency spawn range, a
 * per-level currency cap, speed tiers, aircraft data keyed by landing strip type, and a switch for
 * the travel map.
 */
using CalsaLio.Config;
using Planes.Game.Aircrafts;
using Planes.Game.Landing;
using Planes.Utilities;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Planes.Game
{
    [CreateAssetMenu(fileName = "CustomConfig.asset", menuName = "Planes/CustomConfig")]
    public class CustomConfig : AbstractConfig
    {
        [SerializeField]
        private int gamesLostToShowSkipButton;
        [SerializeField]
        private int minLevelToShowSkipButton;
        [SerializeField]
        private float spawnInterval;
        [SerializeField]
        private MinMax softCurrentSpawnInterval;
        [SerializeField]
        private int maxCurrencyPerLevel;
        [SerializeField]
        private List<AircraftData> aircrafts = new List<AircraftData>();
        [SerializeField]
        private List<float> speedTiers = new List<float>();
        [SerializeField]
        private bool isMapEnabled = true;

        /// <summary>
        /// Returns the first entry whose strip type matches. First throws InvalidOperationException
        /// when none match, so every strip type in play needs an entry.
        /// </summary>
        public AircraftData GetAircraftByType(LandStripType type)
        {
            return aircrafts.First(x => x.LandingStripType == type);
        }

        /// <summary>
        /// Returns the serialized list itself, so changes made by callers change the asset's data.
        /// </summary>
        public List<float> SpeedTiers => speedTiers;
        public int GamesLostToShowSkipButton => gamesLostToShowSkipButton;
        public int MinLevelToShowSkipButton => minLevelToShowSkipButton;
        /// <summary>
        /// GameMaster multiplies this by each level's SpawnSpeed to get the wait after each spawn.
        /// </summary>
        public float SpawnInterval => spawnInterval;
        public MinMax SoftCurrencySpawnInterval => softCurrentSpawnInterval;
        public int MaxCurrencyPerLevel => maxCurrencyPerLevel;
        /// <summary>
        /// When false, GameMaster skips both the first-start map display and the map travel between
        /// environments.
        /// </summary>
        public bool IsMapEnabled => isMapEnabled;
    }
}
