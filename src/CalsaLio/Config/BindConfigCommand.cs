/*
 * Registers the config change signal and the config service as single instances shared across
 * contexts.
 */
using CalsaLio.Strange;

namespace CalsaLio.Config
{
    public class BindConfigCommand : HBindCommand
    {
        public override void Execute()
        {
            injectionBinder.Bind<OnConfigChangeSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<IConfigService>().To<ConfigService>().ToSingleton().CrossContext();
        }
    }
}
