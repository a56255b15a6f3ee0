/*
 * Unity view that creates its context of type T in Awake, passing itself to the constructor. It
 * starts the context in Start only when autoStartContext is set, and removes the context from the
 * static map when destroyed.
 */
using System;

using strange.extensions.context.impl;

using UnityEngine;

namespace CalsaLio.Strange
{
    public abstract class HContextView<T> : ContextView where T : HContext
    {
        [SerializeField] private bool autoStartContext = true;

        protected virtual void Awake()
        {
            context = (T)Activator.CreateInstance(typeof(T), new object[] { this });
        }

        private void Start()
        {
            if (autoStartContext)
            {
                context.Start();
            }
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();

            if (context != null)
            {
                ((HContext) context).RemoveFromMap();
            }
        }
    }
}
