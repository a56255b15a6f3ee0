/*
 * Draws a flight path and tracks progress along it. Samples arrive through StartNewPath,
 * UpdatePath and EndPath; they are thinned by a LineSmoother, kept in a ControllLine and turned
 * into a Vectrosity spline. A caller advances progress with IncrementDistance and reads the
 * matching point through UpdatePosition. Settings come from the shared PathData on Core. Changes
 * only set refreshLine, and LateUpdate redraws at most once per frame. A finished path is restyled
 * by a DOTween sequence tagged with this instance's Guid, so ResetLine can cancel just that
 * sequence.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using Planes.Utilities;
using UnityEngine;
using Vectrosity;
using Core = Planes.CoreModules.Core;

namespace Planes.Trajectory
{
    public class AirPath : MonoBehaviour
    {
        [SerializeField] private CustomLineGraphicData customLineGraphicData;
        public Vector2 CurrentPosition { get; private set; }
        private VectorLine line;
        private ControllLine controlLine;
        private LineSmoother lineSmoother;

        private static PathData Data => Core.PathData;

        /// <summary>
        /// True while the line holds points and the follower's spline index has not reached the
        /// last point.
        /// </summary>
        public bool Exists => line.points3.Count > 0 && currentPathPos < line.points3.Count - 1;

        public float DistanceToEnd
        {
            get
            {
                if (!Exists)
                    return 0f;

                return line.GetLength() - currentDistanceOnPath;
            }
        }

        private Vector3 previousPosition;

        private bool canDraw;
        private bool isDebug;
        private float currentDistanceOnPath;

        private int currentPathPos;

        private Guid guid;

        private bool refreshLine;

        void Start()
        {
            lineSmoother = new LineSmoother(Data.Smoothing);
            controlLine = new ControllLine(isDebug);
            line = new VectorLine("Curve", new List<Vector3>(), customLineGraphicData.LineTexture,
                Data.DrawingLineData.LineWidth, LineType.Continuous,
                Joins.Fill);
            line.textureScale = 1f;
            line.endPointsUpdate = Data.PointsToUpdate;
            line.Draw3D();
            line.rectTransform.gameObject.GetComponent<MeshRenderer>().sortingLayerID =
                SortingLayer.NameToID("Path");
            guid = Guid.NewGuid();
        }

        public void IncrementDistance(float dist)
        {
            currentDistanceOnPath += dist;
        }

        public void UpdateLine()
        {
            // Hides the part already flown by colouring segments 0 through currentPathPos-1 fully
            // transparent. Max keeps the end index at 0 or above at the start of the path.
            line.SetColor(new Color(0f, 0f, 0f, 0f), 0, Mathf.Max(0, currentPathPos - 1));
        }

        public void UpdatePosition()
        {
            // A single point has no length, so the position is read at fraction 0; past the end it
            // is pinned to fraction 1. If drawing is still on when the end is reached, that call
            // only clears canDraw, and the next call past the end clears the line.
            if (line.points3.Count == 1)
                CurrentPosition = line.GetPoint3D01(0f, out currentPathPos);
            else if (currentDistanceOnPath >= line.GetLength())
            {
                CurrentPosition = line.GetPoint3D01(1f, out currentPathPos);
                if (!canDraw)
                    ResetLine();
                canDraw = false;
            }
            else
                CurrentPosition = line.GetPoint3D(currentDistanceOnPath, out currentPathPos);
        }

        public void StartNewPath()
        {
            ResetLine();
            SetDrawingState();
            currentDistanceOnPath = 0f;
            currentPathPos = 0;
            previousPosition = Vector3.positiveInfinity;
            canDraw = true;
        }

        public void UpdatePath(Vector3 newPoint)
        {
            if (controlLine.Length == 1)
            {
                // The second sample must move farther than later ones: its squared distance must
                // exceed ten times the squared minimum. That is about 3.16 times the minimum, so
                // 0.35 becomes about 1.1.
                if (!((newPoint - previousPosition).sqrMagnitude > Data.SqrMinPixelMove * 10f))
                    return;
            }
            else if (!CanAddPoint(newPoint))
                return;

            previousPosition = newPoint;

            Smooth();
            AddPoint(newPoint);

            int pointsCount = line.points3.Count;
            // points3 holds Segments points per control point plus one. With 60 segments and a cap
            // of 5000, drawing stops at the 84th control point (5041 points).
            if (pointsCount >= Data.MaxPoints)
            {
                canDraw = false;
                SetFinished();
            }
        }

        private bool CanAddPoint(Vector3 newPoint)
        {
            return (newPoint - previousPosition).sqrMagnitude > Data.SqrMinPixelMove && canDraw;
        }

        /// <summary>
        /// The remaining points are appended without distance checks or smoothing, then the finish
        /// styling starts.
        /// </summary>
        public void EndPath(Vector3[] newPoints)
        {
            if (canDraw)
            {
                for (int i = 0; i < newPoints.Length; i++)
                {
                    AddPoint(newPoints[i]);
                }

                SetFinished();
            }

            canDraw = false;
        }

        internal void ResetLine(bool forceRefresh = false)
        {
            // Killing the tween first keeps a pending finish callback from restyling a new path.
            // Without forceRefresh, the cleared line is drawn in LateUpdate.
            DOTween.Kill(guid);
            lineSmoother.Reset();
            controlLine.Clear();
            line.points3.Clear();
            if (forceRefresh)
                line.Draw3D();
            else
                refreshLine = true;
        }

        private void SetFinished()
        {
            // Fades to transparent over 0.1 s, then swaps in the finished texture and width with
            // endPointsUpdate 0 so the whole line is redrawn. It then fades back to 0.7 alpha and
            // sets endPointsUpdate to 5. SetUpdate(true) runs the sequence on unscaled time.
            DOTween.Sequence().Append(DOTween.ToAlpha(() => line.color, x => line.color = x, 0f, 0.1f).OnComplete(
                () =>
                {
                    line.texture = Data.FinishedLineData.LineTexture;
                    line.lineWidth = Data.FinishedLineData.LineWidth;
                    line.endPointsUpdate = 0;
                    refreshLine = true;
                })).Append(DOTween.ToAlpha(() => line.color, x => line.color = x, 0.7f, 0.1f)).OnComplete(
                () => { line.endPointsUpdate = 5; }).SetUpdate(true).SetId(guid);
        }

        private void SetDrawingState()
        {
            try
            {
                line.texture = customLineGraphicData.LineTexture;
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
            }

            line.lineWidth = Data.DrawingLineData.LineWidth;
            line.color = line.color.SetAlpha(1f);
            line.endPointsUpdate = Data.PointsToUpdate;
            refreshLine = true;
        }

        private void AddPoint(Vector3 newPoint)
        {
            controlLine.Add(newPoint);
            // When the second point arrives, the first one is replaced by the touched aircraft's
            // position so the spline starts at the plane.
            if (controlLine.Length == 2)
                controlLine[0] = Core.GameInput.TouchedAircraft.transform.position;

            if (controlLine.Length >= 2)
            {
                controlLine.Draw();
                line.Resize(controlLine.Length * Data.Segments + 1);
                line.MakeSpline(controlLine.Array, controlLine.Length * Data.Segments);
                refreshLine = true;
            }
            else
            {
                line.Resize(1);
                line.points3[0] = controlLine[0];
            }
        }

        private void Smooth()
        {
            if (IsToCloseToPlane(lineSmoother.SmoothStartIdx))
                lineSmoother.Skip();
            else
                lineSmoother.Smooth(controlLine);
        }

        /// <summary>
        /// currentPathPos / Segments turns a spline index into a control-point index, for example
        /// 250 / 60 = 4. Smoothing is skipped while its start index is within 3 of that index.
        /// </summary>
        private bool IsToCloseToPlane(int baseCount)
        {
            return Mathf.Abs(baseCount - currentPathPos / Data.Segments) < 3;
        }

        private void LateUpdate()
        {
            if (refreshLine)
            {
                line.Draw3D();
                refreshLine = false;
            }
        }
    }
}
