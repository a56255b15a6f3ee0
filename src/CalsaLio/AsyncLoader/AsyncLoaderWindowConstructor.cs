/*
 * Sets a new AsyncLoaderWindow's fade mode when it is built: true selects a full-screen fade, and
 * false selects the default fade.
 */
using CalsaLio.Windows;
using CalsaLio.Windows.Factory;

namespace CalsaLio.AsyncLoader
{
    public class AsyncLoaderWindowConstructor : IWindowConstructor<AsyncLoaderWindow>
    {
        private readonly bool fullFade;

        public AsyncLoaderWindowConstructor(bool fullFade)
        {
            this.fullFade = fullFade;
        }

        public void Construct(AsyncLoaderWindow window)
        {
            window.fadeMode = fullFade 
                ? WindowFadeMode.FullScreen 
                : WindowFadeMode.Default;
        }
    }
}
