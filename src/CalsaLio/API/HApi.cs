/*
 * Static entry point that holds the four game-facing facades, all built from one instance
 * provider.
 */
using System;
using strange.framework.api;

namespace CalsaLio.API
{
    public static class HApi
    {
        public static HGameplay Gameplay { get; private set; }
        public static HEconomy Economy { get; private set; }
        public static HUtils Utils { get; private set; }
        public static HDevelopment Development { get; private set; }

        /// <summary>
        /// Each call replaces all four; the previous ones are disposed first when they implement
        /// IDisposable, so HGameplay and HEconomy drop their signal listeners. Properties stay null
        /// until the first call.
        /// </summary>
        public static void Init(IInstanceProvider instanceProvider)
        {
            TryDispose(Gameplay);
            TryDispose(Economy);
            TryDispose(Utils);
            TryDispose(Development);

            Gameplay = new HGameplay(instanceProvider);
            Economy = new HEconomy(instanceProvider);
            Utils = new HUtils(instanceProvider);
            Development = new HDevelopment(instanceProvider);
        }

        private static void TryDispose(object target)
        {
            if (target is IDisposable disposable)
                disposable.Dispose();
        }
    }
}
