/*
 * Dispatched by HContext during postBindings, after the base step has run.
 */
namespace CalsaLio.Strange
{
    public class HPostContextBindingsSignal : HSignal
    {
    }
}
