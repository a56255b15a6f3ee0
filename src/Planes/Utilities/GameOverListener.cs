/*
 * Runs the actions added through AddGameOverAction, chained into one delegate, each time
 * Core.OnGameplayLost fires. The no-op start value lets the delegate be called before any action
 * is added.
 */
using Planes.CoreModules;
using UnityEngine;
using UnityEngine.Events;

namespace Planes.Utilities
{
    // Follows Core.OnGameplayLost for the whole life of the object.
    public class GameOverListener : MonoBehaviour
    {
        private UnityAction gameOverActions = () => { };

        public void AddGameOverAction(UnityAction action)
        {
            gameOverActions += action;
        }

        private void Awake()
        {
            Core.OnGameplayLost += OnGameplayLost;
        }

        private void OnGameplayLost()
        {
            gameOverActions();
        }

        private void OnDestroy()
        {
            Core.OnGameplayLost -= OnGameplayLost;
        }
    }
}
