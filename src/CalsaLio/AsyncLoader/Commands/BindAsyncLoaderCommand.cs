/*
 * Registers one loader model shared across contexts, and wires ad signals so the loader overlay is
 * shown when an ad starts and hidden when it completes.
 */
using CalsaLio.Ads.API.Signals;
using CalsaLio.Strange;

namespace CalsaLio.AsyncLoader.Commands
{
    public class BindAsyncLoaderCommand : HBindCommand
    {
        public override void Execute()
        {
            injectionBinder.Bind<IAsyncLoaderModel>().To<AsyncLoaderModel>().ToSingleton().CrossContext();
            
            commandBinder.Bind<OnAdShowSignal>().To<ShowAsyncLoaderCommand>();
            commandBinder.Bind<OnAdCompleteSignal>().To<HideAsyncLoaderCommand>();
        }
    }
}
