/*
 * Binds leaderboard buttons to their click mediator and the button sound mediator.
 */
using CalsaLio.Strange;
using CalsaLio.Strange.Audio;

namespace CalsaLio.GameplayUI.Leaderboards
{
    public class BindLeaderboardsButtonCommand : HBindCommand
    {
        public override void Execute()
        {
            mediationBinder.BindView<LeaderboardButton>().ToMediator<LeaderboardButtonMediator>().ToMediator<HButtonSoundMediator>();
        }
    }
}
