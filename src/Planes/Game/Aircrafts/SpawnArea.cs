/*
 * Describes four spawn rectangles just outside the screen edges for one strip type, kept in a
 * dictionary keyed by ScreenSide. Recalculate rebuilds them from the current screen world bounds,
 * and GetRandomPointBySide returns a point from the chosen rectangle. Each rectangle's centre lies
 * distanceFromScreen beyond the middle of its edge; its length spans that screen side and its
 * thickness is spawnSize.
 */
using System;
using System.Collections.Generic;
using Planes.Game.Landing;
using Planes.Utilities;
using Planes.Utilities.ScreenBounds;
using UnityEngine;

namespace Planes.Game.Aircrafts
{
    [Serializable]
    public class SpawnArea
    {
        [SerializeField] private LandStripType landstripType;
        [SerializeField] private float distanceFromScreen;
        [SerializeField] private float spawnSize;
        public Color Color;

        [HideInInspector]
        public Dictionary<ScreenSide, Bounds> spawnBoudns = new Dictionary<ScreenSide, Bounds>();

        public LandStripType LandstripType
        {
            get
            {
                return landstripType;
            }
        }

        public Vector2 GetRandomPointBySide(ScreenSide side)
        {
            return (spawnBoudns[side]).PointInside();
        }

        public void Recalculate()
        {
            // A fresh dictionary each time keeps the Add calls below from failing on keys left by
            // an earlier run.
            spawnBoudns = new Dictionary<ScreenSide, Bounds>();

            CreateRightSpawn();
            CreateLeftSpawn();
            CreateLowerBound();
            CreateUpperBound();
        }

        private void CreateUpperBound()
        {
            Vector2 top = (ScreenWorldPoints.ScreenBounds.LeftUpper + ScreenWorldPoints.ScreenBounds.RightUpper) / 2;
            top.y += distanceFromScreen;
            Vector3 size = new Vector3(ScreenWorldPoints.ScreenSize.x, spawnSize);
            Bounds upperBounds = new Bounds(top, size);
            
            spawnBoudns.Add(ScreenSide.Upper, upperBounds);
        }
        
        private void CreateLowerBound()
        {
            Vector2 bottom = (ScreenWorldPoints.ScreenBounds.LeftBottom + ScreenWorldPoints.ScreenBounds.RightBottom) / 2;
            bottom.y -= distanceFromScreen;
            Vector3 size = new Vector3(ScreenWorldPoints.ScreenSize.x, spawnSize);
            Bounds lowerBounds = new Bounds(bottom, size);
            
            spawnBoudns.Add(ScreenSide.Bottom, lowerBounds);
        }

        private void CreateLeftSpawn()
        {
            Vector2 left = (ScreenWorldPoints.ScreenBounds.LeftUpper + ScreenWorldPoints.ScreenBounds.LeftBottom) / 2;
            left.x -= distanceFromScreen;
            Vector3 size = new Vector3(spawnSize, ScreenWorldPoints.ScreenSize.y);
            Bounds leftBounds = new Bounds(left, size);
            
            spawnBoudns.Add(ScreenSide.Left, leftBounds);
        }

        private void CreateRightSpawn()
        {
            // Example: with the right edge at x 5, distanceFromScreen 1 and spawnSize 2, the
            // rectangle is centred at x 6 and spans x 5 to 7 across the full screen height.
            Vector2 right = (ScreenWorldPoints.ScreenBounds.RightUpper + ScreenWorldPoints.ScreenBounds.RightBottom) / 2;
            right.x += distanceFromScreen;
            Vector3 size = new Vector3(spawnSize, ScreenWorldPoints.ScreenSize.y);
            Bounds rightBounds = new Bounds(right, size);
            
            spawnBoudns.Add(ScreenSide.Right, rightBounds);
        }
    }
}
