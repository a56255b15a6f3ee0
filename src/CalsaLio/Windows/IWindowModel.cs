namespace CalsaLio.Windows
{
    public interface IWindowModel
    {
        void Add(Window window);
        void Hide<TWindow>() where TWindow : Window;
        void Hide(Window window, bool immediately = false);
    }
}
