/*
 * The four sides of the screen: upper, bottom, left and right.
 */
namespace Planes.Utilities
{
    public enum ScreenSide
    {
        Upper,
        Bottom,
        Left,
        Right
    }
}
