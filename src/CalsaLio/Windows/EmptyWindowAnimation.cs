/*
 * For windows that animate themselves: shows and hides at once.
 */
namespace CalsaLio.Windows
{
    public class EmptyWindowAnimation : IWindowAnimation
    {
        public float Show() => 0f;

        public float Hide() => 0f;
    }
}
