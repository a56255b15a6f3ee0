/*
 * Bottom-menu settings button type; its mediator handles clicks.
 */
namespace CalsaLio.GameplayUI.BottomMenu
{
    public class SettingsButton : BottomMenuButton
    {

    }
}
