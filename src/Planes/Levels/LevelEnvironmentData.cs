using System;
using System.Collections.Generic;

namespace Planes.Levels
{
    // Where one level's pieces stand; an empty entry is not spawned.
    [Serializable]
    public class LevelEnvironmentData
    {
        public EnvironmentObjectData bigLanding;
        public EnvironmentObjectData smallLanding;
        public EnvironmentObjectData heliPad;
        public EnvironmentObjectData towerPosition;
        public List<EnvironmentObjectData> trees = new List<EnvironmentObjectData>();
    }
}
