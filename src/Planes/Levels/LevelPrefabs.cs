/*
 * Inspector-serialized prefab set for one environment type. LevelSpawner picks the set by type,
 * uses its fixed pieces once each and picks a random tree prefab for each tree slot.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Planes.Levels
{
    [Serializable]
    public class LevelPrefabs
    {
        public EnvironmentType environmentType;
        public EnvironmentObject background;
        public EnvironmentObject bigLanding;
        public EnvironmentObject smallLanding;
        public EnvironmentObject heliPad;
        public EnvironmentObject tower;
        public List<EnvironmentObject> trees;
    }
}
