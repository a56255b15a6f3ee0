/*
 * Thin subclasses of the Strange signals, carrying zero to four payload types. Each is marked
 * UsedImplicitly so tools do not flag it as unused.
 */
using JetBrains.Annotations;
using strange.extensions.signal.impl;

namespace CalsaLio.Strange
{
    [UsedImplicitly]
    public class HSignal : Signal
    {
    }
    
    [UsedImplicitly]
    public class HSignal<T> : Signal<T>
    {
    }
    
    [UsedImplicitly]
    public class HSignal<T, U> : Signal<T, U>
    {
    }

    [UsedImplicitly]
    public class HSignal<T, U, V> : Signal<T, U, V>
    {
    }
    
    [UsedImplicitly]
    public class HSignal<T, U, V, W> : Signal<T, U, V, W>
    {
    }
}
