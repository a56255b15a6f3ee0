// Stand-in for StrangeIoC (IoC framework): contexts (first/child, cross-context bindings) and ContextView.
#pragma warning disable CA2255
using System.Collections.Generic;
using strange.extensions.command.api;
using strange.extensions.command.impl;
using strange.extensions.context.api;
using strange.extensions.injector.api;
using strange.extensions.injector.impl;
using strange.extensions.mediation.api;
using strange.extensions.mediation.impl;
using UnityEngine;

namespace strange.extensions.context.api
{
    public interface IContext
    {
        void Start();
        void Launch();
        object GetContextView();
        void OnRemove();
    }
}

namespace strange.extensions.context.impl
{
    public class Context : IContext
    {
        public static IContext firstContext;
        private static readonly List<View> orphans = new List<View>(); // views with no context yet
        private readonly List<View> pending = new List<View>();        // views awaiting this context's bindings
        protected bool autoStartup;
        private bool started, ready, removed;

        public object contextView { get; set; }

        /// <summary>
        /// Nothing here calls Start, so whoever creates the context must call it. StrangeIoC's
        /// Context constructor starts the context itself unless manual mapping is requested.
        /// </summary>
        public Context(object view, bool autoStartup)
        {
            if (!(firstContext is Context f) || !f.Alive) firstContext = this;
            contextView = view;
            this.autoStartup = autoStartup;
        }

        private bool Alive => !removed && !(contextView is Object o && o == null);

        [System.Runtime.CompilerServices.ModuleInitializer]
        internal static void Init() => Engine.Resetting += () =>
        {
            firstContext = null;
            orphans.Clear();
            InjectionBinder.ResetCross();
        };

        public object GetContextView() => contextView;

        public virtual void Start()
        {
            if (started) return;
            started = true;
            addCoreComponents();
            instantiateCoreComponents();
            mapBindings();
            postBindings();
            if (autoStartup) Launch();
            FlushViews();
        }

        protected virtual void addCoreComponents() { }
        protected virtual void instantiateCoreComponents() { }
        protected virtual void mapBindings() { }

        // Views that registered before the bindings existed are mediated here.
        protected virtual void postBindings()
        {
            ready = true;
            FlushViews();
        }

        public virtual void Launch() { }

        public virtual void OnRemove()
        {
            removed = true;
            if (firstContext == this) firstContext = null;
        }

        protected virtual void MediateView(View view) { }
        protected virtual void UnmediateView(View view) { }

        private void FlushViews()
        {
            if (!ready) return;
            var list = pending.ToArray();
            pending.Clear();
            foreach (var v in list) if (v != null) MediateView(v);
            var lost = orphans.ToArray();
            orphans.Clear();
            foreach (var v in lost) if (v != null) Attach(v);
        }

        internal static void RegisterView(View view)
        {
            view.registeredWithContext = true;
            Attach(view);
        }

        private static void Attach(View view)
        {
            var ctx = Find(view);
            if (ctx == null) { orphans.Add(view); return; }
            view.registeredContext = ctx;
            if (ctx.ready) ctx.MediateView(view);
            else ctx.pending.Add(view);
        }

        // The context of the nearest ContextView above the view (itself included), else the first context.
        private static Context Find(View view)
        {
            for (var t = view.transform; t != null; t = t.parent)
            {
                var cv = t.GetComponent<ContextView>();
                if (cv != null) return cv.context is Context c && c.Alive ? c : null;
            }
            return firstContext is Context f && f.Alive ? f : null;
        }

        internal static void RemoveView(View view)
        {
            orphans.Remove(view);
            var ctx = view.registeredContext;
            view.registeredContext = null;
            if (ctx == null) return;
            ctx.pending.Remove(view);
            ctx.UnmediateView(view);
        }
    }

    public class CrossContext : Context
    {
        public CrossContext(object view, bool autoStartup) : base(view, autoStartup) { }

        public static IInjectionBinder crossContextBinder => InjectionBinder.Cross;

        // Context binders fall back to the cross-context binder for keys they lack.
        public IInjectionBinder injectionBinder { get; set; } = new InjectionBinder();
    }

    public class MVCSContext : CrossContext
    {
        public MVCSContext(MonoBehaviour view, bool autoStartup) : base(view, autoStartup) { }
        public MVCSContext(MonoBehaviour view) : this(view, true) { }

        public ICommandBinder commandBinder => injectionBinder.GetInstance<ICommandBinder>();
        public IMediationBinder mediationBinder => injectionBinder.GetInstance<IMediationBinder>();

        protected override void addCoreComponents()
        {
            base.addCoreComponents();
            injectionBinder.Bind<IInjectionBinder>().ToValue(injectionBinder);
            injectionBinder.Bind<IContext>().ToValue(this);
            // Commands bind to signals by default in this stub. StrangeIoC's MVCSContext binds
            // ICommandBinder to its event-based command binder, and signal use means rebinding it
            // to SignalCommandBinder.
            injectionBinder.Bind<ICommandBinder>().To<SignalCommandBinder>().ToSingleton();
            injectionBinder.Bind<IMediationBinder>().To<MediationBinder>().ToSingleton();
        }

        protected override void MediateView(View view) => mediationBinder.Mediate(view);
        protected override void UnmediateView(View view) => mediationBinder.Unmediate(view);
    }

    public class ContextView : MonoBehaviour
    {
        public IContext context { get; set; }

        protected virtual void OnDestroy() => context?.OnRemove();
    }
}
