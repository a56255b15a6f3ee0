/*
 * Config asset holding the table of per-level tuning rows. GetDataByIdx clamps any index into the
 * table and keeps the requested index on the returned copy.
 */
using CalsaLio.Config;
using Planes.Game;
using Planes.Levels;
using Sirenix.OdinInspector;
using System.Collections.Generic;
using UnityEngine;

namespace Planes.Levels
{
    [CreateAssetMenu]
    public class LevelDataAsset : AbstractConfig
    {
        [SerializeField, TableList]
        private List<LevelData> levelDataList = new List<LevelData>();

        public LevelData GetDataByIdx(int idx)
        {
            int levelsCount = levelDataList.Count;
            // Example: with 10 rows, idx 14 reads row 9 but reports LevelNumber 15.
            int levelAssetIdx = Mathf.Clamp(idx, 0, levelsCount - 1);
            LevelData ld = levelDataList[levelAssetIdx];
            // ld is a copy of the struct, so overriding its index leaves the stored row unchanged.
            ld.OverrideLevelIdx(idx);
            return ld;
        }
    }
}
