/*
 * Serializable progress record: first-start and tutorial flags, level and map pin indices, total
 * score.
 */
using System;

namespace Planes.Save
{
    [Serializable]
    public class PlanesSave
    {
        public bool IsFirstGameStart = true;
        public bool IsTutorialCompleted;
        public int CurrentLevelIndex;
        public int CurrentMapPinIndex;
        public int OverallScore;
    }
}
