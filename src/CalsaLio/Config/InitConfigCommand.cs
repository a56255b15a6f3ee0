/*
 * Starts the config service, which loads and validates all config assets.
 */
using CalsaLio.Strange;

namespace CalsaLio.Config
{
    public class InitConfigCommand : HCommand
    {
        [Inject]
        private IConfigService config;
        
        public override void Execute()
        {
            config.Init();
        }
    }
}
