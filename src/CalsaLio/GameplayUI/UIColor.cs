/*
 * Marks a UI graphic that takes one of the gameplay UI colours; others on the object can follow the
 * applied colour through OnChangeColor.
 */
using CalsaLio.GameplayUI.Config;
using CalsaLio.Utils.Extensions;
using strange.extensions.mediation.impl;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace CalsaLio.GameplayUI
{
    public class UIColor : View
    {
        [SerializeField] private GameplayUIColorType colorType;

        public event UnityAction<Color> OnChangeColor;

        public GameplayUIColorType ColorType => colorType;

        public void SetColor(Color color)
        {
            var graphic = GetComponent<Graphic>();
            if (graphic != null)
            {
                graphic.color = color;
            }

            OnChangeColor.Dispatch(color);
        }
    }
}
