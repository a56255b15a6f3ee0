/*
 * MVCS context base that keeps one instance per concrete context type in a static map. GetContext
 * returns null for types that are absent. It also adds three lifecycle signals. In postBindings,
 * HMapContextBindingsSignal fires before the base step and HPostContextBindingsSignal after it.
 * Launch fires HLaunchContextSignal after the base launch, so commands bound to these signals run
 * at each stage.
 */
using System;
using System.Collections.Generic;
using JetBrains.Annotations;
using strange.extensions.command.api;
using strange.extensions.command.impl;
using strange.extensions.context.impl;
using UnityEngine;

namespace CalsaLio.Strange
{
    [UsedImplicitly(ImplicitUseKindFlags.InstantiatedNoFixedConstructorSignature)]
    public abstract class HContext : MVCSContext
    {
        private static readonly Dictionary<Type, HContext> contextMap = new Dictionary<Type, HContext>();

        protected HContext(MonoBehaviour view) : base(view, true)
        {
            // A second context of the same type overwrites the earlier entry.
            contextMap[GetType()] = this;
        }

        public static T GetContext<T>() where T : HContext
        {
            var key = typeof(T);
            return contextMap.ContainsKey(key) ? contextMap[key] as T : null;
        }

        protected override void addCoreComponents()
        {
            base.addCoreComponents();

            // Replaces the default command binder with SignalCommandBinder, so signals can trigger
            // commands.
            injectionBinder.Unbind<ICommandBinder>();

            injectionBinder.Bind<ICommandBinder>().To<SignalCommandBinder>().ToSingleton();

            injectionBinder.Bind<HMapContextBindingsSignal>().ToSingleton();

            injectionBinder.Bind<HPostContextBindingsSignal>().ToSingleton();

            injectionBinder.Bind<HLaunchContextSignal>().ToSingleton();
        }

        protected override void postBindings()
        {
            injectionBinder.GetInstance<HMapContextBindingsSignal>().Dispatch();

            base.postBindings();

            injectionBinder.GetInstance<HPostContextBindingsSignal>().Dispatch();
        }

        public override void Launch()
        {
            base.Launch();

            injectionBinder.GetInstance<HLaunchContextSignal>().Dispatch();
        }

        public void RemoveFromMap()
        {
            contextMap.Remove(GetType());
        }
    }
}
