/*
 * Asks the shared loader model to show its overlay, passing false, when an ad starts showing.
 */
using CalsaLio.Strange;

namespace CalsaLio.AsyncLoader.Commands
{
    public class ShowAsyncLoaderCommand : HCommand
    {
        [Inject]
        private IAsyncLoaderModel asyncLoader;

        public override void Execute()
        {
            asyncLoader.TryShow(false);
        }
    }
}
