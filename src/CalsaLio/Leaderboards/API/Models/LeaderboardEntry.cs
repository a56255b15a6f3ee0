/*
 * Serializable score, nickname and avatar index of one leaderboard entry.
 */
using System;

namespace CalsaLio.Leaderboards.API.Models
{
    [Serializable]
    public class LeaderboardEntry
    {
        public int score;
        public string nickname;
        public int avatar;
    }
}
