/*
 * Bottom-menu restart button type; its mediator handles clicks.
 */
namespace CalsaLio.GameplayUI.BottomMenu
{
    public class RestartButton : BottomMenuButton
    {

    }
}
