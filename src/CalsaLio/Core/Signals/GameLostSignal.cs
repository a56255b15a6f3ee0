/*
 * Payload-free signal raised on every loss, before the continue check.
 */
using CalsaLio.Strange;

namespace CalsaLio.Core.Signals
{
    public class GameLostSignal : HSignal
    {
    }
}
