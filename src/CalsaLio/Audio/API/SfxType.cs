/*
 * Names the sound effects that can be played by type.
 */
namespace CalsaLio.Audio.API
{
    public enum SfxType
    {
        Tap,
        ToggleUp,
        ToggleDown,
        CoinRewardIntro,
        CoinRewardExplode,
        Locked
    }
}
