/*
 * Builds the settings list on Start: a sound toggle row, then a separator, then a music toggle
 * row. Each is created as a child of this object, in that order, with its own icon and label.
 */
using UnityEngine;

namespace CalsaLio.Settings
{
    public class SettingsOptionsContentSpawner : MonoBehaviour
    {
        [SerializeField] private ToggleOption toggleOptionPrefab = default;
        [SerializeField] private SettingOptionBase separator = default;
        [SerializeField] private Sprite soundSprite = default;
        [SerializeField] private Sprite musicSprite = default;

        private void Start()
        {
            Instantiate(toggleOptionPrefab, transform).Init<SfxToggle>(soundSprite, "音效");
            Instantiate(separator, transform);
            Instantiate(toggleOptionPrefab, transform).Init<MusicToggle>(musicSprite, "音乐");
        }
    }
}
