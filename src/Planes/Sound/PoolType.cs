namespace Planes.Sound
{
    // How SoundData picks its next clip.
    public enum PoolType
    {
        Ordered,
        Random
    }
}
