/*
 * Payload-free signal that resets gameplay statistics when it is dispatched.
 */
using CalsaLio.Strange;

namespace CalsaLio.Core.Signals
{
    public class GameStartSignal : HSignal
    {
        
    }
}
