namespace CalsaLio.Windows.Factory
{
    /// <summary>Fills a newly created window; injected by the window context before Construct.</summary>
    public interface IWindowConstructor<TWindow> where TWindow : Window
    {
        void Construct(TWindow window);
    }
}
