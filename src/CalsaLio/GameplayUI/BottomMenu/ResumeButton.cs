/*
 * Bottom-menu button type that ResumeButtonMediator targets; it adds nothing to BottomMenuButton.
 */
namespace CalsaLio.GameplayUI.BottomMenu
{
    public class ResumeButton : BottomMenuButton
    {
    }
}
