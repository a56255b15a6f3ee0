/*
 * Serializable style for one line: a texture and a width that defaults to 20.
 */
using System;
using UnityEngine;

namespace Planes.Trajectory
{
    [Serializable]
    public class LineData
    {
        [SerializeField] private Texture lineTexture;
        [SerializeField] private float lineWidth = 20f;

        public Texture LineTexture => lineTexture;

        public float LineWidth => lineWidth;
    }
}
