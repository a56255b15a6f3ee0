/*
 * Sound events that SoundController looks up by type in its SoundData list.
 */
namespace Planes.Sound
{
    public enum SoundType
    {
        Alarm,
        BigPlaneLand,
        BigPlaneScore,
        Crash,
        HeliLand,
        HeliScore,
        SmallPlaneLand,
        SmallPlaneScore,
        TouchEnd,
        TouchStart
    }
}
