/*
 * Stores the control points of a drawn path, with indexed access, range copies and wholesale
 * replacement for the smoother. In debug mode it also shows the points as red markers on a
 * Vectrosity line whenever Draw runs.
 */
using System.Collections.Generic;
using UnityEngine;
using Vectrosity;

namespace Planes.Trajectory
{
    public class ControllLine
    {
        private List<Vector3> points;
        private readonly VectorLine controlLine;
        private readonly bool isDebug;

        public ControllLine(bool isDebug)
        {
            this.isDebug = isDebug;
            points = new List<Vector3>();

            if (isDebug)
            {
                controlLine = new VectorLine("Debug Control Line", new List<Vector3>(), 10f, LineType.Points);
                controlLine.color = Color.red;
                Draw();
            }
        }

        public int Length => points.Count;

        public Vector3[] Array => points.ToArray();

        public void Add(Vector3 point)
        {
            points.Add(point);
        }

        public void Draw()
        {
            if (isDebug)
            {
                controlLine.points3 = points;
                controlLine.Draw3D();
            }
        }

        public void Override(List<Vector3> newList)
        {
            // The given list becomes the storage itself; later Add and Clear calls act on it.
            points = newList;
        }

        public void Clear()
        {
            points.Clear();
            Draw();
        }

        public Vector3 this[int index]
        {
            get => points[index];
            set => points[index] = value;
        }

        public IEnumerable<Vector3> GetRange(int i, int count)
        {
            // List.GetRange returns a shallow copy, so the result stays valid after Override swaps
            // the stored list.
            return points.GetRange(i, count);
        }
    }
}
