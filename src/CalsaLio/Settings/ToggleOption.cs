/*
 * Settings row that gets its toggle behaviour at runtime. Init adds a toggle component of the
 * requested type to the toggle object, then sets the icon and the label.
 */
using CalsaLio.Strange;
using CalsaLio.Windows;

using UnityEngine;
using UnityEngine.UI;

namespace CalsaLio.Settings
{
    public class ToggleOption : SettingOptionBase
    {
        [SerializeField] private Transform toggleTransform = default;
        [SerializeField] private Image image = default;
        [SerializeField] private Text text = default;

        /// <summary>
        /// The type argument decides which toggle and mediator pair the row becomes, for example
        /// SfxToggle or MusicToggle.
        /// </summary>
        public void Init<T>(Sprite icon, string label) where T : HToggle
        {
            toggleTransform.gameObject.AddComponent<T>();
            image.sprite = icon;
            text.text = label;
        }
    }
}
