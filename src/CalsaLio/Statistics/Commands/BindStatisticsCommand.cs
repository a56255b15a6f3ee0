/*
 * Registers the four statistics interfaces with their model classes as cross-context singletons.
 * Every context that injects one of these interfaces therefore shares a single instance of it.
 */
using CalsaLio.Statistics.API;
using CalsaLio.Statistics.Implementation;
using CalsaLio.Strange;

namespace CalsaLio.Statistics.Commands
{
    public class BindStatisticsCommand : HBindCommand
    {
        public override void Execute()
        {
            injectionBinder.Bind<ILifetimeStatistics>().To<LifetimeStatisticsModel>().ToSingleton().CrossContext();
            injectionBinder.Bind<IEconomyStatistics>().To<EconomyStatisticsModel>().ToSingleton().CrossContext();
            injectionBinder.Bind<ISessionStatistics>().To<SessionPropertiesModel>().ToSingleton().CrossContext();
            injectionBinder.Bind<IGameplayStatistics>().To<GameplayStatisticsModel>().ToSingleton().CrossContext();
        }
    }
}
