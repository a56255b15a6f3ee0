/*
 * Asks the audio settings model to load its mixer config and saved switches, then apply them.
 */
using CalsaLio.Audio.API;
using CalsaLio.Strange;

namespace CalsaLio.Audio.Commands
{
    public class InitAudioCommand : HCommand
    {
        [Inject]
        private IAudioSettingsModel audioSettingsModel;

        public override void Execute()
        {
            audioSettingsModel.Init();
        }
    }
}
