/*
 * Context view that creates the gameplay UI context.
 */
using CalsaLio.Strange;

namespace CalsaLio.GameplayUI
{
    public class GameplayUIContextView : HContextView<GameplayUIContext>
    {
    }
}
