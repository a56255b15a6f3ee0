namespace Planes.Game.Landing
{
    public enum LandStripType
    {
        Hellicopter,
        PlaneSmall,
        PlaneBig
    }
}
