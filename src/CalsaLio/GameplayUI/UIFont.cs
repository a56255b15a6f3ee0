/*
 * Marks a UI text that uses the gameplay UI font.
 */
using strange.extensions.mediation.impl;
using UnityEngine;
using UnityEngine.UI;

namespace CalsaLio.GameplayUI
{
    [RequireComponent(typeof(Text))]
    public class UIFont : View
    {
        public void SetFont(Font font)
        {
            if (font != null)
            {
                GetComponent<Text>().font = font;
            }
        }
    }
}
