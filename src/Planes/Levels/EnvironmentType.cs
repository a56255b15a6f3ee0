/*
 * Environments a level can use; each TravelMap pin is tagged with one.
 */
namespace Planes.Levels
{
    public enum EnvironmentType
    {
        Meadow,
        Desert,
        Snow
    }
}
