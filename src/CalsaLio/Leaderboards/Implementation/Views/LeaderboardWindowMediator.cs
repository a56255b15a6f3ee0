/*
 * Fills the leaderboard window once, on registration, from the player's stored best entry. A later
 * submission does not refresh a window that is already open.
 */
using CalsaLio.Leaderboards.API.Models;
using CalsaLio.Profile.Avatars;
using CalsaLio.Strange;

namespace CalsaLio.Leaderboards.Implementation.Views
{
    public class LeaderboardWindowMediator : HMediator<LeaderboardWindow>
    {
        [Inject] private ILeaderboardModel leaderboard;
        [Inject] private AvatarsFactory avatarsFactory;

        public override void OnRegister()
        {
            var entry = leaderboard.MyBestEntry;
            if (entry == null)
            {
                View.SetNoEntry();
            }
            else
            {
                // If the avatars factory is not injected, the entry is shown with a null sprite.
                View.SetEntry(entry.nickname, entry.score, avatarsFactory != null ? avatarsFactory.GetAvatar(entry.avatar) : null);
            }
        }
    }
}
