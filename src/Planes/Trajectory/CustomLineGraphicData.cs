/*
 * Serializable inspector field exposing one line texture as read-only.
 */
using System;
using UnityEngine;

namespace Planes.Trajectory
{
    [Serializable]
    public class CustomLineGraphicData
    {
        [SerializeField] private Texture lineTexture;

        public Texture LineTexture => lineTexture;
    }
}
