/*
 * ScriptableObject asset holding path settings: line styles for drawing and finished states,
 * spline segments per control point, a point cap, the minimum move between samples and smoothing
 * values. SmoothData carries the two smoothing integers.
 */
using System;
using UnityEngine;

namespace Planes.Trajectory
{
    [CreateAssetMenu(fileName = "PathData.asset", menuName = "Planes/PathData", order = 0)]
    public class PathData : ScriptableObject
    {
        [SerializeField] private LineData drawingLineData;
        [SerializeField] private LineData finishedLineData;
        private float sqrMinPixelMove;
        [SerializeField] private int pointsToUpdate;
        [SerializeField] private SmoothData smoothing;
        [SerializeField] private int segments = 60;
        [SerializeField] private int maxPoints = 5000;
        [SerializeField] private float minPixelMove = 0.35f;

        public LineData DrawingLineData => drawingLineData;

        public LineData FinishedLineData => finishedLineData;

        public int Segments => segments;

        public int MaxPoints => maxPoints;

        /// <summary>
        /// Squared so callers can compare it with sqrMagnitude; 0.35 gives 0.1225.
        /// </summary>
        public float SqrMinPixelMove => minPixelMove * minPixelMove;

        public int PointsToUpdate => pointsToUpdate;

        public SmoothData Smoothing => smoothing;
    }

    [Serializable]
    public struct SmoothData
    {
        [SerializeField] private int cutCount;
        [SerializeField] private int cutStep;

        public int CutCount => cutCount;

        public int CutStep => cutStep;
    }
}
