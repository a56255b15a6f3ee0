/*
 * Config asset holding the default gameplay UI font and a list of colours keyed by colour type.
 * GetColor builds a dictionary from the list on first use and returns the matching colour, or a
 * fixed default red when a type has no entry.
 */
using CalsaLio.Config;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace CalsaLio.GameplayUI.Config
{
    [CreateAssetMenu(
        fileName = "GameplayUIViewConfig.asset",
        menuName = "CalsaLio/UI/GameplayUIViewConfig"
    )]
    public class GameplayUIViewConfig : AbstractConfig
    {
        /// <summary>
        /// Fallback colour for the initial entries and for any type missing from the list.
        /// </summary>
        private static readonly Color DEFAULT_COLOR = new Color(0.945f, 0f, 0.059f, 1f);
    
        public Font defaultFont;
        [SerializeField] private GameplayUIColorData[] colors = new[]
        {
            new GameplayUIColorData(GameplayUIColorType.MainColor, DEFAULT_COLOR),
            new GameplayUIColorData(GameplayUIColorType.ResumeButton, DEFAULT_COLOR),
            new GameplayUIColorData(GameplayUIColorType.ContinueBackground, DEFAULT_COLOR),
            new GameplayUIColorData(GameplayUIColorType.ContinueOutline, DEFAULT_COLOR),
            new GameplayUIColorData(GameplayUIColorType.TopBar, DEFAULT_COLOR),
        };

        private Dictionary<GameplayUIColorType, Color> ColorsDictionary
        {
            get
            {
                if (colorsDictionary == null)
                {
                    // Built once and cached, so later changes to the colours array are not seen;
                    // duplicate types in the array make ToDictionary throw.
                    colorsDictionary = colors.ToDictionary(q => q.type, q => q.color);
                }

                return colorsDictionary;
            }
        }

        private Dictionary<GameplayUIColorType, Color> colorsDictionary;

        public Color GetColor(GameplayUIColorType type)
        {
            if (ColorsDictionary.ContainsKey(type))
            {
                return ColorsDictionary[type];
            }
            
            // Unlisted types get the default rather than an exception.
            return DEFAULT_COLOR;
        }
    }
}
