namespace CalsaLio.Leaderboards.API.Models
{
    public interface ILeaderboardModel
    {
        /// <summary>The player's submitted best entry, or null before the first submission.</summary>
        LeaderboardEntry MyBestEntry { get; }

        void SetMyBestScore(int bestScore, string nickname, int avatar);
    }
}
