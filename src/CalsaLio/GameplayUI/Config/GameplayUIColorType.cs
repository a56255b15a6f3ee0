/*
 * Names the gameplay UI color slots, from the main color to the top bar.
 */
namespace CalsaLio.GameplayUI.Config
{
    public enum GameplayUIColorType
    {
        MainColor,
        ResumeButton,
        ContinueBackground,
        ContinueOutline,
        TopBar
    }
}
