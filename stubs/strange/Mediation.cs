// Stand-in for StrangeIoC (IoC framework): views, mediators and the mediation binder.
using System;
using System.Collections.Generic;
using strange.extensions.context.impl;
using strange.extensions.injector.api;
using strange.extensions.injector.impl;
using strange.extensions.mediation.api;
using UnityEngine;

namespace strange.extensions.mediation.api
{
    public interface IMediationBinder
    {
        IMediationBinding BindView<T>();
        IMediationBinding BindView(Type viewType);
        void Mediate(strange.extensions.mediation.impl.View view);
        void Unmediate(strange.extensions.mediation.impl.View view);
    }

    public interface IMediationBinding
    {
        IMediationBinding ToMediator<T>();
        IMediationBinding ToMediator(Type mediatorType);
    }
}

namespace strange.extensions.mediation.impl
{
    public class View : MonoBehaviour
    {
        internal Context registeredContext;
        internal readonly List<Mediator> mediators = new List<Mediator>();
        public bool registeredWithContext { get; internal set; }

        /// <summary>
        /// StrangeIoC's View can switch this off through autoRegisterWithContext. Here Awake and
        /// Start always try to register while registeredWithContext is false.
        /// </summary>
        protected virtual void Awake() { if (!registeredWithContext) Context.RegisterView(this); }
        protected virtual void Start() { if (!registeredWithContext) Context.RegisterView(this); }
        protected virtual void OnDestroy() => Context.RemoveView(this);
    }

    public class Mediator : MonoBehaviour
    {
        /// <summary>
        /// StrangeIoC's Mediator also has PreRegister, OnEnabled and OnDisabled hooks, but this one
        /// offers only OnRegister and OnRemove.
        /// </summary>
        public virtual void OnRegister() { }
        public virtual void OnRemove() { }
    }

    public class MediationBinding : IMediationBinding
    {
        internal readonly List<Type> mediators = new List<Type>();
        public IMediationBinding ToMediator<T>() => ToMediator(typeof(T));
        public IMediationBinding ToMediator(Type mediatorType) { if (!mediators.Contains(mediatorType)) mediators.Add(mediatorType); return this; }
    }

    public class MediationBinder : IMediationBinder
    {
        [Inject] public IInjectionBinder injectionBinder { get; set; }
        private readonly Dictionary<Type, MediationBinding> map = new Dictionary<Type, MediationBinding>();

        public IMediationBinding BindView<T>() => BindView(typeof(T));

        public IMediationBinding BindView(Type viewType)
        {
            if (!map.TryGetValue(viewType, out var b)) map[viewType] = b = new MediationBinding();
            return b;
        }

        // Inject the view, then per bound mediator: add it to the view's object, inject (the view
        // itself is injectable by its type and base types), OnRegister.
        public void Mediate(View view)
        {
            var binder = (InjectionBinder)injectionBinder;
            binder.InjectMembers(view, null);
            if (!map.TryGetValue(view.GetType(), out var b)) return;
            var extras = new Dictionary<Type, object>();
            for (var t = view.GetType(); t != typeof(MonoBehaviour); t = t.BaseType) extras[t] = view;
            foreach (var t in b.mediators)
            {
                if (view == null) return;
                var m = (Mediator)view.gameObject.AddComponent(t);
                view.mediators.Add(m);
                binder.InjectMembers(m, extras);
                m.OnRegister();
            }
        }

        public void Unmediate(View view)
        {
            var list = view.mediators.ToArray();
            view.mediators.Clear();
            foreach (var m in list)
            {
                if (ReferenceEquals(m, null)) continue;
                m.OnRemove();
                if (m != null) UnityEngine.Object.Destroy(m);
            }
        }
    }
}
