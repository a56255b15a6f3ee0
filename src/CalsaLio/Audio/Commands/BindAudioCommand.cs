/*
 * Registers the audio settings model and the audio player model as single instances shared across
 * contexts, so every context injects the same audio state.
 */
using CalsaLio.Strange;

namespace CalsaLio.Audio.Commands
{
    public class BindAudioCommand : HBindCommand
    {
        public override void Execute()
        {
            injectionBinder.Bind<API.IAudioSettingsModel>().To<Implementation.AudioSettingsModel>().ToSingleton().CrossContext();
            injectionBinder.Bind<API.IAudioPlayerModel>().To<Implementation.AudioPlayerModel>().ToSingleton().CrossContext();
        }
    }
}
