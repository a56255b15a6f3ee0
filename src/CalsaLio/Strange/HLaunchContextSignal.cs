/*
 * Dispatched by HContext right after the base Launch has run.
 */
namespace CalsaLio.Strange
{
    public class HLaunchContextSignal : HSignal
    {
    }
}
