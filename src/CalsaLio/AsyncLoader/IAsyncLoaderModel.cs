/*
 * Contract for showing and hiding the async loader, optionally with a full fade.
 */
namespace CalsaLio.AsyncLoader
{
    public interface IAsyncLoaderModel
    {
        void TryShow(bool fullFade = false);
        void TryHide();
    }
}
