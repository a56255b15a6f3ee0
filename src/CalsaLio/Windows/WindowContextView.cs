/*
 * View of the window context; holds one prefab of each window type, and the created windows
 * become its children. Set autoStartContext off: StartWindowContextCommand starts the context.
 */
using System.Linq;
using CalsaLio.Strange;
using UnityEngine;

namespace CalsaLio.Windows
{
    public class WindowContextView : HContextView<WindowContext>
    {
        [SerializeField] private Window[] windows;

        public TWindow GetWindowPrefab<TWindow>() where TWindow : Window
        {
            return windows.FirstOrDefault(w => w != null && w.GetType() == typeof(TWindow)) as TWindow;
        }
    }
}
