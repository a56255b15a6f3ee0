/*
 * Keeps the player's best submitted entry in player prefs; a lower score does not replace it.
 */
using CalsaLio.Leaderboards.API.Models;
using CalsaLio.Utils.PlayerPrefs;
using JetBrains.Annotations;
using UnityEngine;

namespace CalsaLio.Leaderboards.Implementation.Models
{
    [UsedImplicitly]
    public class LeaderboardModel : ILeaderboardModel
    {
        /// <summary>
        /// The entry is stored under this fixed key, so changing the key stops earlier entries from
        /// being read.
        /// </summary>
        private readonly CustomPP<LeaderboardEntry> myBestEntry = new CustomPP<LeaderboardEntry>("CalsaLio.Leaderboards.MyBestEntry");

        public LeaderboardEntry MyBestEntry => myBestEntry;

        public void SetMyBestScore(int bestScore, string nickname, int avatar)
        {
            var entry = MyBestEntry;
            // Only a strictly greater stored score keeps the old entry. With 120 stored, a new 120
            // replaces the nickname and avatar, while a new 100 returns here.
            if (entry != null && entry.score > bestScore)
            {
                return;
            }

            myBestEntry.Value = new LeaderboardEntry { score = bestScore, nickname = nickname, avatar = avatar };
            Debug.LogFormat("[Leaderboards] Submitted best score {0} for {1}.", bestScore, nickname);
        }
    }
}
