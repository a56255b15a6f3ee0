/*
 * Plays the tap sound effect whenever the mediated HButton reports a click.
 */
using CalsaLio.Audio.API;

namespace CalsaLio.Strange.Audio
{
    public class HButtonSoundMediator : HButtonMediator<HButton>
    {
        [Inject] private IAudioPlayerModel audioPlayer = default;

		protected override void OnClick()
		{
            audioPlayer.PlaySfx(SfxType.Tap);
		}
    }
}
