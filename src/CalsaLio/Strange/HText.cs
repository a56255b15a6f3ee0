/*
 * View around a required Text component, fetched and cached on first use, that sets the displayed
 * string through SetText.
 */
using strange.extensions.mediation.impl;

using UnityEngine;
using UnityEngine.UI;

namespace CalsaLio.Strange
{
    [RequireComponent(typeof(Text))]
    public class HText : View
    {
        private Text textField;
        private Text TextField => textField != null ? textField : textField = GetComponent<Text>();

        public void SetText(string text)
        {
            TextField.text = text;
        }
    }
}
