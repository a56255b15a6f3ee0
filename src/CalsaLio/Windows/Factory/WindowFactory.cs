/*
 * Creates windows from the prefabs held by the window context view, as children of that view, so
 * they are mediated by the window context. A constructor, when given, is injected by that context
 * and fills the window before it is returned. The caller shows the window.
 */
using strange.extensions.injector.api;
using UnityEngine;

namespace CalsaLio.Windows.Factory
{
    public class WindowFactory
    {
        private readonly WindowContextView contextView;
        private readonly IInjectionBinder injectionBinder;

        public WindowFactory(WindowContextView contextView, IInjectionBinder injectionBinder)
        {
            this.contextView = contextView;
            this.injectionBinder = injectionBinder;
        }

        public TWindow CreateWindow<TWindow>() where TWindow : Window
        {
            var prefab = contextView.GetWindowPrefab<TWindow>();
            if (prefab == null)
            {
                Debug.LogErrorFormat("[Windows] No prefab of {0} in the window context view.", typeof(TWindow).Name);
                return null;
            }

            var window = Object.Instantiate(prefab, contextView.transform);
            injectionBinder.GetInstance<IWindowModel>().Add(window);
            return window;
        }

        public TWindow CreateWindow<TWindow, TCtor>() where TWindow : Window where TCtor : IWindowConstructor<TWindow>, new()
        {
            return CreateWindow<TWindow, TCtor>(new TCtor());
        }

        public TWindow CreateWindow<TWindow, TCtor>(TCtor ctor) where TWindow : Window where TCtor : IWindowConstructor<TWindow>
        {
            var window = CreateWindow<TWindow>();
            if (window != null)
            {
                injectionBinder.injector.Inject(ctor, false);
                ctor.Construct(window);
            }

            return window;
        }
    }
}
