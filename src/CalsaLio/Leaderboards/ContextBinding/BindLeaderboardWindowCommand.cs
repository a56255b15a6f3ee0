/*
 * Mediates the leaderboard window and the profile views it holds (the current avatar view is
 * bound with the avatars window).
 */
using CalsaLio.Leaderboards.Implementation.Views;
using CalsaLio.Profile.Avatars;
using CalsaLio.Profile.Nicknames;
using CalsaLio.Strange;
using CalsaLio.Strange.Audio;

namespace CalsaLio.Leaderboards.ContextBinding
{
    public class BindLeaderboardWindowCommand : HBindCommand
    {
        public override void Execute()
        {
            mediationBinder.BindView<LeaderboardWindow>().ToMediator<LeaderboardWindowMediator>();
            mediationBinder.BindView<NicknameView>().ToMediator<NicknameMediator>();
            mediationBinder.BindView<AvatarsWindowButton>().ToMediator<AvatarsWindowButtonMediator>().ToMediator<HButtonSoundMediator>();
        }
    }
}
