/*
 * UI click handler that asks the game to move to the next level.
 */
using JetBrains.Annotations;
using Planes.CoreModules;
using UnityEngine;

namespace Planes.UI
{
    public class NextLevelButton : MonoBehaviour 
    {
        [UsedImplicitly]
        public void OnNextLevelClicked()
        {
            Core.Game.MoveToNextLevel();
        }
    }
}
