/*
 * Shows the current level number in the attached Text. While enabled it shows the text on level
 * start, hides it on level finish and rewrites it on each level update from the level controller.
 */
using Planes.CoreModules;
using Planes.Game;
using UnityEngine;
using UnityEngine.UI;

namespace Planes.UI
{
    public class LevelText : MonoBehaviour
    {
        private Text textField;

        private Text TextField
        {
            get
            {
                if (textField != null)
                    return textField;

                return textField = GetComponent<Text>();
            }
        }

        private void OnEnable()
        {
            Core.Game.onLevelStarted += Show;
            Core.Game.onLevelFinished += Hide;
            Core.Game.LevelController.OnLevelUpdate += SetLevel;
        }

        private void OnDisable()
        {
            // Handlers are removed only while Core.Instance exists, so disabling after the core is
            // gone does not touch it.
            if (Core.Instance != null)
            {
                Core.Game.onLevelStarted -= Show;
                Core.Game.onLevelFinished -= Hide;
                Core.Game.LevelController.OnLevelUpdate -= SetLevel;
            }
        }

        private void SetLevel(LevelData levelData)
        {
            // Writes a fixed label followed by the level number.
            SetText($"机场 {levelData.LevelNumber}");
        }
        
        private void SetText(string text)
        {
            TextField.text = text;
        }

        private void Hide()
        {
            TextField.enabled = false;
        }

        private void Show()
        {
            TextField.enabled = true;
        }
    }
}
