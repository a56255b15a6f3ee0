/*
 * Contract for loading configs, fetching one by its type, and resetting them.
 */
namespace CalsaLio.Config
{
    public interface IConfigService
    {
        void Init();
        T GetConfig<T>() where T : AbstractConfig;
        void ResetConfigs();
    }
}
