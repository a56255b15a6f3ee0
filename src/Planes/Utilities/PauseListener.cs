/*
 * Chains the actions added through AddPauseAction into one delegate and passes them the pause flag
 * whenever HApi.Gameplay raises OnGamePause; the no-op start value keeps the call valid with no
 * actions. If HApi.Gameplay is null in Awake, nothing is subscribed and no pause reaches the
 * actions.
 */
using CalsaLio.API;
using UnityEngine;
using UnityEngine.Events;

namespace Planes.Utilities
{
    // Follows HApi.Gameplay.OnGamePause (true: paused, false: resumed) for the whole life of the object.
    public class PauseListener : MonoBehaviour
    {
        private UnityAction<bool> pauseActions = x => { };

        public void AddPauseAction(UnityAction<bool> action)
        {
            pauseActions += action;
        }

        private void Awake()
        {
            if (HApi.Gameplay != null)
                HApi.Gameplay.OnGamePause += OnGamePause;
        }

        private void OnGamePause(bool isPaused)
        {
            pauseActions(isPaused);
        }

        private void OnDestroy()
        {
            if (HApi.Gameplay != null)
                HApi.Gameplay.OnGamePause -= OnGamePause;
        }
    }
}
