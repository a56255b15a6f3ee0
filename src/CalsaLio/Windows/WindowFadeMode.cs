/*
 * Two fade modes a window can be given: Default and FullScreen.
 */
namespace CalsaLio.Windows
{
    public enum WindowFadeMode
    {
        Default,
        FullScreen
    }
}
