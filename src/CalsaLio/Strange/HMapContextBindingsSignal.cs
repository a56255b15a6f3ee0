/*
 * Dispatched by HContext during postBindings, before the base step runs.
 */
namespace CalsaLio.Strange
{
    public class HMapContextBindingsSignal : HSignal
    {
    }
}
