/*
 * Signal with no payload, dispatched once the config assets are loaded.
 */
using CalsaLio.Strange;

namespace CalsaLio.Config
{
    public class OnConfigChangeSignal : HSignal
    {
    }
}
