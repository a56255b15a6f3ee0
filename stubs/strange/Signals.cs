// Stand-in for StrangeIoC (IoC framework): signals.
using System;

namespace strange.extensions.signal.impl
{
    public abstract class BaseSignal
    {
        private readonly Type[] types;
        internal event Action<BaseSignal, object[]> BaseListener; // command binders
        protected BaseSignal(params Type[] types) { this.types = types; }
        public Type[] GetTypes() => types;
        protected void DispatchBase(params object[] args) => BaseListener?.Invoke(this, args);
        protected static D Unique<D>(D list, D cb) where D : Delegate =>
            list != null && Array.IndexOf(list.GetInvocationList(), cb) >= 0 ? list : (D)Delegate.Combine(list, cb);
    }

    public class Signal : BaseSignal
    {
        public event Action Listener;
        public event Action OnceListener;
        public Signal() : base() { }
        public void AddListener(Action cb) => Listener = Unique(Listener, cb);
        public void AddOnce(Action cb) => OnceListener = Unique(OnceListener, cb);
        public void RemoveListener(Action cb) { Listener -= cb; OnceListener -= cb; }
        public void RemoveAllListeners() { Listener = null; OnceListener = null; }
        public void Dispatch()
        {
            Listener?.Invoke();
            // Once-listeners are detached before they run, so one that calls AddOnce again during
            // Dispatch stays for the next dispatch. StrangeIoC runs them first and then resets
            // OnceListener, which drops such a re-add.
            var once = OnceListener;
            OnceListener = null;
            once?.Invoke();
            DispatchBase();
        }
    }

    public class Signal<T> : BaseSignal
    {
        public event Action<T> Listener;
        public event Action<T> OnceListener;
        public Signal() : base(typeof(T)) { }
        public void AddListener(Action<T> cb) => Listener = Unique(Listener, cb);
        public void AddOnce(Action<T> cb) => OnceListener = Unique(OnceListener, cb);
        public void RemoveListener(Action<T> cb) { Listener -= cb; OnceListener -= cb; }
        public void RemoveAllListeners() { Listener = null; OnceListener = null; }
        public void Dispatch(T a)
        {
            Listener?.Invoke(a);
            var once = OnceListener;
            OnceListener = null;
            once?.Invoke(a);
            DispatchBase(a);
        }
    }

    public class Signal<T, U> : BaseSignal
    {
        public event Action<T, U> Listener;
        public event Action<T, U> OnceListener;
        public Signal() : base(typeof(T), typeof(U)) { }
        public void AddListener(Action<T, U> cb) => Listener = Unique(Listener, cb);
        public void AddOnce(Action<T, U> cb) => OnceListener = Unique(OnceListener, cb);
        public void RemoveListener(Action<T, U> cb) { Listener -= cb; OnceListener -= cb; }
        public void RemoveAllListeners() { Listener = null; OnceListener = null; }
        public void Dispatch(T a, U b)
        {
            Listener?.Invoke(a, b);
            var once = OnceListener;
            OnceListener = null;
            once?.Invoke(a, b);
            DispatchBase(a, b);
        }
    }

    public class Signal<T, U, V> : BaseSignal
    {
        public event Action<T, U, V> Listener;
        public event Action<T, U, V> OnceListener;
        public Signal() : base(typeof(T), typeof(U), typeof(V)) { }
        public void AddListener(Action<T, U, V> cb) => Listener = Unique(Listener, cb);
        public void AddOnce(Action<T, U, V> cb) => OnceListener = Unique(OnceListener, cb);
        public void RemoveListener(Action<T, U, V> cb) { Listener -= cb; OnceListener -= cb; }
        public void RemoveAllListeners() { Listener = null; OnceListener = null; }
        public void Dispatch(T a, U b, V c)
        {
            Listener?.Invoke(a, b, c);
            var once = OnceListener;
            OnceListener = null;
            once?.Invoke(a, b, c);
            DispatchBase(a, b, c);
        }
    }

    public class Signal<T, U, V, W> : BaseSignal
    {
        public event Action<T, U, V, W> Listener;
        public event Action<T, U, V, W> OnceListener;
        public Signal() : base(typeof(T), typeof(U), typeof(V), typeof(W)) { }
        public void AddListener(Action<T, U, V, W> cb) => Listener = Unique(Listener, cb);
        public void AddOnce(Action<T, U, V, W> cb) => OnceListener = Unique(OnceListener, cb);
        public void RemoveListener(Action<T, U, V, W> cb) { Listener -= cb; OnceListener -= cb; }
        public void RemoveAllListeners() { Listener = null; OnceListener = null; }
        public void Dispatch(T a, U b, V c, W d)
        {
            Listener?.Invoke(a, b, c, d);
            var once = OnceListener;
            OnceListener = null;
            once?.Invoke(a, b, c, d);
            DispatchBase(a, b, c, d);
        }
    }
}
