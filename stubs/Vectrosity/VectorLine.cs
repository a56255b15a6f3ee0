// Stand-in for Vectrosity (line drawing): VectorLine point lists, splines, lengths and points along the line; drawing is state only.
using System.Collections.Generic;
using UnityEngine;

namespace Vectrosity
{
    public enum LineType { Continuous, Discrete, Points }
    public enum Joins { Fill, Weld, None }

    public class VectorLine
    {
        public string name;
        public List<Vector3> points3;
        public List<Vector2> points2;
        public Color color = Color.white;
        public Color[] segmentColors = new Color[0];
        public Texture texture;
        public float lineWidth, textureScale;
        public int endPointsUpdate, drawStart, drawEnd, drawCount;
        public LineType lineType;
        public Joins joins;
        private RectTransform rect;

        public VectorLine(string name, List<Vector3> points, Texture texture, float width, LineType lineType, Joins joins)
            : this(name, points, null, texture, width, lineType, joins) { }
        public VectorLine(string name, List<Vector2> points, Texture texture, float width, LineType lineType, Joins joins)
            : this(name, null, points, texture, width, lineType, joins) { }
        public VectorLine(string name, List<Vector3> points, float width, LineType lineType)
            : this(name, points, null, null, width, lineType, Joins.None) { }

        private VectorLine(string name, List<Vector3> p3, List<Vector2> p2, Texture texture, float width, LineType lineType, Joins joins)
        {
            this.name = name;
            points3 = p3;
            points2 = p2;
            this.texture = texture;
            lineWidth = width;
            this.lineType = lineType;
            this.joins = joins;
        }

        private bool Is3D => points3 != null;
        private int Count => Is3D ? points3.Count : points2.Count;
        private Vector3 P(int i) => Is3D ? points3[i] : (Vector3)points2[i];

        // The line's object (made on first use) carries a RectTransform and a MeshRenderer.
        public RectTransform rectTransform
        {
            get
            {
                if (rect == null)
                {
                    var go = new GameObject(name);
                    rect = go.AddComponent<RectTransform>();
                    go.AddComponent<MeshRenderer>();
                }
                return rect;
            }
        }

        /// <summary>
        /// Both draw calls only count themselves in drawCount in this stub, and no mesh is built.
        /// Vectrosity's Draw and Draw3D render the line.
        /// </summary>
        public void Draw() { drawCount++; }
        public void Draw3D() { drawCount++; }

        /// <summary>
        /// Adds the distance between every consecutive pair of points whatever the lineType. In
        /// Vectrosity, a Discrete line pairs its points into separate segments, so the gaps between
        /// pairs would not count.
        /// </summary>
        public float GetLength()
        {
            float len = 0f;
            for (int i = 1; i < Count; i++) len += Vector3.Distance(P(i - 1), P(i));
            return len;
        }

        public Vector3 GetPoint3D01(float distance, out int index) => GetPoint3D(distance * GetLength(), out index);

        public Vector3 GetPoint3D(float distance, out int index)
        {
            index = 0;
            if (Count == 0) return Vector3.zero;
            for (int i = 1; i < Count; i++)
            {
                float seg = Vector3.Distance(P(i - 1), P(i));
                if (distance <= seg || i == Count - 1)
                {
                    index = i - 1;
                    return seg > 0f ? Vector3.Lerp(P(i - 1), P(i), distance / seg) : P(i);
                }
                distance -= seg;
            }
            return P(0);
        }

        public void Resize(int count)
        {
            if (Is3D) Fit(points3, count); else Fit(points2, count);
        }

        private static void Fit<T>(List<T> list, int count)
        {
            if (list.Count > count) list.RemoveRange(count, list.Count - count);
            while (list.Count < count) list.Add(default);
        }

        public void MakeSpline(Vector2[] points, int segments, bool loop = false)
        {
            var v = new Vector3[points.Length];
            for (int i = 0; i < v.Length; i++) v[i] = points[i];
            MakeSpline(v, segments, loop);
        }

        // Catmull-Rom through the control points, spread evenly over the segments; the list is resized to segments+1.
        public void MakeSpline(Vector3[] points, int segments, bool loop = false)
        {
            int n = points.Length, sections = loop ? n : n - 1;
            Resize(segments + 1);
            for (int i = 0; i <= segments; i++)
            {
                Vector3 p;
                if (n < 2) p = n == 1 ? points[0] : Vector3.zero;
                else
                {
                    float f = (float)i / segments * sections;
                    int s = Mathf.Min((int)f, sections - 1);
                    float t = f - s;
                    Vector3 Pt(int k) => loop ? points[(k % n + n) % n] : points[Mathf.Clamp(k, 0, n - 1)];
                    Vector3 p0 = Pt(s - 1), p1 = Pt(s), p2 = Pt(s + 1), p3 = Pt(s + 2);
                    p = 0.5f * (2f * p1 + (p2 - p0) * t + (2f * p0 - 5f * p1 + 4f * p2 - p3) * (t * t) + (3f * p1 - p0 - 3f * p2 + p3) * (t * t * t));
                }
                if (Is3D) points3[i] = p; else points2[i] = p;
            }
        }

        public void SetColor(Color c)
        {
            color = c;
            for (int i = 0; i < segmentColors.Length; i++) segmentColors[i] = c;
        }

        // Colours segments start..end (inclusive).
        public void SetColor(Color c, int start, int end)
        {
            if (segmentColors.Length < Count - 1)
            {
                var old = segmentColors;
                segmentColors = new Color[Count - 1];
                for (int i = 0; i < segmentColors.Length; i++) segmentColors[i] = i < old.Length ? old[i] : color;
            }
            for (int i = Mathf.Max(0, start); i <= end && i < segmentColors.Length; i++) segmentColors[i] = c;
        }
    }
}
