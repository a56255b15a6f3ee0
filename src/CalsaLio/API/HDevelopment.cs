/*
 * Development hooks for custom dev actions and a chromakey switch. The dev action methods do
 * nothing, the getters return fixed values, and only the switch forwards to listeners.
 */
using CalsaLio.Utils.Extensions;
using JetBrains.Annotations;
using strange.framework.api;
using UnityEngine;
using UnityEngine.Events;

namespace CalsaLio.API
{
    public class HDevelopment
    {
        [PublicAPI]
        public event UnityAction<Color, bool> OnChromakeyStateSwitched;

        public HDevelopment(IInstanceProvider instanceProvider)
        {
        }

        [PublicAPI]
        public void AddCustomDevAction(string name, UnityAction action)
        {
        }

        [PublicAPI]
        public void RemoveCustomDevAction(string name)
        {
        }

        /// <summary>
        /// Returns false on every call, whatever has been dispatched through SwitchChromakeyState.
        /// </summary>
        [PublicAPI]
        public bool IsChromakeyEnabled()
        {
            return false;
        }

        [PublicAPI]
        public Color GetChromakeyColor()
        {
            return Color.green;
        }

        /// <summary>
        /// A listener exception is logged here instead of reaching the caller.
        /// </summary>
        [PublicAPI]
        public void SwitchChromakeyState(Color color, bool value)
        {
            try
            {
                OnChromakeyStateSwitched.Dispatch(color, value);
            }
            catch (System.Exception e)
            {
                UnityEngine.Debug.LogError(e);
            }
        }
    }
}
