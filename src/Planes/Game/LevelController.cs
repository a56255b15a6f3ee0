/*
 * Builds, rebuilds and tears down levels from the level index kept in the custom save.
 * LoadCurrentLevel reads that index, fetches its tuning row and the next one, has the spawner
 * build the layout for it in the row's environment type, then raises OnLevelUpdate. DestroyLevel
 * clears the spawned environment and despawns every aircraft in the air, and the load methods do
 * not clear anything themselves. IncrementLevel only advances the saved index, so it has to run
 * before LoadNextLevel for the next load to reach a new level.
 */
using Planes.CoreModules;
using Planes.Levels;
using CalsaLio.API;
using Planes.Save;
using Sirenix.OdinInspector;
using UnityEngine;

namespace Planes.Game
{
    public class LevelController
    {
        public LevelData LvlData { get; private set; }
        public LevelData NextLvlData { get; private set; }

        public System.Action<LevelData> OnLevelUpdate;

        private LevelData GetCurrentLevelData()
        {
            int levelIdx = HApi.Gameplay.GetCustomSave<PlanesSave>().CurrentLevelIndex;
            return Core.LevelDataAsset.GetDataByIdx(levelIdx);
        }

        private LevelData GetNextLevelData()
        {
            int levelIdx = HApi.Gameplay.GetCustomSave<PlanesSave>().CurrentLevelIndex;
            // Asks for index + 1. Past the last row, LevelDataAsset clamps it to the final row but
            // still stamps it with the requested index.
            return Core.LevelDataAsset.GetDataByIdx(levelIdx + 1);
        }
        public void LoadNextLevel()
        {
            DestroyLevel();
            LoadCurrentLevel();
        }

        private void DestroyLevel()
        {
            Core.LevelSpawner.DestroyLevel();
            DespawnAircrafts();
        }

        private static void DespawnAircrafts()
        {
            // Walks from the last index down to 0, so an aircraft removed from AircraftsInAir by
            // Despawn does not shift the ones still to be visited.
            for (int i = Core.Game.ATC.AircraftsInAirCount - 1; i >= 0; i--)
            {
                Core.Game.ATC.AircraftsInAir[i].Despawn();
            }
        }

        public static void IncrementLevel()
        {
            PlanesSave save = HApi.Gameplay.GetCustomSave<PlanesSave>();
            // The incremented save is written back with SetCustomSave, and the platform's current
            // level is then set to the same new index.
            save.CurrentLevelIndex++;
            HApi.Gameplay.SetCustomSave<PlanesSave>(save);
            HApi.Gameplay.SetCurrentLevel(save.CurrentLevelIndex);
        }

        public void RestartLevel()
        {
            DestroyLevel();
            DespawnAircrafts();
            LoadCurrentLevel();
        }

        public void LoadCurrentLevel()
        {
            LvlData = GetCurrentLevelData();
            NextLvlData = GetNextLevelData();
            int currentIdx = HApi.Gameplay.GetCustomSave<PlanesSave>().CurrentLevelIndex;
            // The layout is looked up by index in LevelsAsset, which wraps around, while the
            // tuning row clamps. With 5 layouts and 8 rows, index 7 gets layout 2 and row 7.
            LoadLevel(currentIdx, LvlData.EnvironmentType);
            OnLevelUpdate?.Invoke(LvlData);
        }

        public void RestartTutorial()
        {
            DestroyLevel();
            DespawnAircrafts();
            LoadTutorialLevel();
        }

        public void LoadTutorialLevel()
        {
            SendTutorialLoadedEvent();
            LvlData = GetCurrentLevelData();
            NextLvlData = GetNextLevelData();
            var tutorialAsset = Core.Tutorial.GetTutorialLevel();
            // The tutorial uses its own layout, but it still takes the tuning row and environment
            // type of the saved index.
            LoadLevel(tutorialAsset, LvlData.EnvironmentType);
            OnLevelUpdate?.Invoke(LvlData);
        }

        private void SendTutorialLoadedEvent()
        {
            HApi.Utils.SendAnalyticsEvent("planes_start_level0");
        }

        private void LoadLevel(int levelidx, EnvironmentType envtype)
        {
            LoadLevel(Core.LevelsAsset.GetLevel(levelidx), envtype);
        }

        private void LoadLevel(LevelEnvironmentData level, EnvironmentType envtype)
        {
            Core.LevelSpawner.SetupLevel(level, envtype);
        }
    }

    /// <summary>
    /// One level's tuning row, serialized so it can be edited as a table row in the inspector.
    /// </summary>
    [System.Serializable]
    public struct LevelData
    {
        [SerializeField, TableColumnWidth(100)]
        private int levelIdx;
        [SerializeField]
        private int aircraftsToLandCount;
        [SerializeField]
        private int maxPlanesInAir;
        [SerializeField]
        private float spawnSpeed;
        [SerializeField]
        private float flightSpeedFactor;
        [SerializeField]
        private EnvironmentType environmentType;

        /// <summary>
        /// Example: 6 aircraft at level number 3 gives 9 / 2 + 0.5 = 5. With 5 aircraft at level 3
        /// it gives 4.5, which Mathf.RoundToInt rounds to the even 4.
        /// </summary>
        public int LevelBonus => Mathf.RoundToInt((aircraftsToLandCount + LevelNumber) / 2f + 0.5f);
        public int LevelNumber => levelIdx + 1;
        public int AircraftsToLandCount => aircraftsToLandCount;
        public int MaxPlanesInAir => maxPlanesInAir;
        public float SpawnSpeed => spawnSpeed;
        public float FlightSpeedFactor => flightSpeedFactor;
        public EnvironmentType EnvironmentType => environmentType;

        /// <summary>
        /// Lets a clamped row report the index that was asked for, so LevelNumber keeps counting
        /// past the end of the table.
        /// </summary>
        public void OverrideLevelIdx(int idx)
        {
            levelIdx = idx;
        }
    }
}
