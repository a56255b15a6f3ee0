/*
 * Sets music back to the value stored by the last mute, if any.
 */
namespace CalsaLio.Audio.Commands
{
    public class RestoreMusicAfterAdCommand : HAdSoundCommand
    {
        public override void Execute()
        {
            RestoreMusic();
        }
    }
}
