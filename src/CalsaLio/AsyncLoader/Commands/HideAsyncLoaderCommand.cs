/*
 * Asks the shared loader model to hide its overlay; runs on ad completion.
 */
using CalsaLio.Strange;

namespace CalsaLio.AsyncLoader.Commands
{
    public class HideAsyncLoaderCommand : HCommand
    {
        [Inject]
        private IAsyncLoaderModel asyncLoader;

        public override void Execute()
        {
            asyncLoader.TryHide();
        }
    }
}
