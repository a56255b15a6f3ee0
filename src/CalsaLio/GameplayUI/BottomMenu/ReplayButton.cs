/*
 * Bottom-menu replay button type; its mediator handles clicks.
 */
namespace CalsaLio.GameplayUI.BottomMenu
{
    public class ReplayButton : BottomMenuButton
    {

    }
}
