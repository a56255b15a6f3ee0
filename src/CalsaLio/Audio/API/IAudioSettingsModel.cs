/*
 * Turns sound effects and music on or off, optionally saving each choice.
 */
namespace CalsaLio.Audio.API
{
    public interface IAudioSettingsModel
    {
        void Init();
        void SwitchSfx(bool mode, bool save);
        void SwitchMusic(bool mode, bool save);
        bool SfxEnabled { get; }
        bool MusicEnabled { get; }
    }
}
