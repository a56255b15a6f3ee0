/*
 * Shares one leaderboard model with every context.
 */
using CalsaLio.Leaderboards.API.Models;
using CalsaLio.Leaderboards.Implementation.Models;
using CalsaLio.Strange;

namespace CalsaLio.Leaderboards.ContextBinding
{
    public class BindCoreLeaderboardsCommand : HBindCommand
    {
        public override void Execute()
        {
            // ToSingleton creates one LeaderboardModel for all injections, and CrossContext lets
            // other contexts inject that same instance as ILeaderboardModel.
            injectionBinder.Bind<ILeaderboardModel>().To<LeaderboardModel>().ToSingleton().CrossContext();
        }
    }
}
