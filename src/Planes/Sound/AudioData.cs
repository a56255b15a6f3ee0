/*
 * Serializable class with no members, so an instance holds no data.
 */
namespace Planes.Sound
{
    [System.Serializable]
    public class AudioData
    {
    }
}
