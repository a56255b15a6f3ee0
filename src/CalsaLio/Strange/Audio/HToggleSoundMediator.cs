/*
 * Plays a sound on each toggle click: ToggleUp when the new value is true, ToggleDown when it is
 * false.
 */
using CalsaLio.Audio.API;
using strange.extensions.mediation.impl;

namespace CalsaLio.Strange.Audio
{
    public class HToggleSoundMediator : HToggleMediator<HToggle>
    {
        [Inject] private IAudioPlayerModel audioPlayer = default;

		protected override void OnClick(bool value)
		{
            audioPlayer.PlaySfx(value ? SfxType.ToggleUp : SfxType.ToggleDown);
		}
    }
}
