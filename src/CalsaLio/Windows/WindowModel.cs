/*
 * Keeps the windows the factory has opened, so they can be hidden by type or one by one. Windows
 * that closed themselves (close button, back key) drop out of the list once destroyed.
 */
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;

namespace CalsaLio.Windows
{
    [UsedImplicitly]
    public class WindowModel : IWindowModel
    {
        private readonly List<Window> windows = new List<Window>();

        public void Add(Window window)
        {
            windows.RemoveAll(w => w == null);
            windows.Add(window);
        }

        public void Hide<TWindow>() where TWindow : Window
        {
            foreach (var window in windows.OfType<TWindow>().ToList())
            {
                Hide(window);
            }
        }

        public void Hide(Window window, bool immediately = false)
        {
            windows.Remove(window);

            if (window != null)
            {
                window.Hide(immediately);
            }
        }
    }
}
