/*
 * Serializable inspector entry that ties a landing strip type to an offscreen indicator's
 * background colour and foreground sprite.
 */
using System;
using Planes.Game.Landing;
using UnityEngine;

namespace Planes.UI
{
    [Serializable]
    public struct IndicatorSet
    {
        [SerializeField] private LandStripType landstripType;
        [SerializeField] private Color backgroundColor;
        [SerializeField] private Sprite foreground;

        public LandStripType LandstripType => landstripType;
        public Color BackgroundColor => backgroundColor;
        public Sprite Foreground => foreground;
    }
}
