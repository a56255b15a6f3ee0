// Stand-in for UnityEngine (Unity engine): GameObject, Transform, RectTransform.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> comps = new List<Component>();
        internal Transform tr;
        internal SceneData sceneData;   // meaningful on roots only; null on prefabs
        internal bool born = true, isPrefab;
        private bool active = true;
        public int layer;
        public string tag = "Untagged";

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, null) { }

        public GameObject(string name, params Type[] components)
        {
            objName = name;
            bool rect = components != null && Array.IndexOf(components, typeof(RectTransform)) >= 0;
            tr = rect ? new RectTransform() : new Transform();
            tr.go = this;
            comps.Add(tr);
            Engine.Created(this);
            if (components != null)
                foreach (Type t in components)
                    if (t != typeof(RectTransform) && t != typeof(Transform)) AddComponent(t);
        }

        public Transform transform => tr;
        public GameObject gameObject => this;
        public bool activeSelf => active;
        public bool activeInHierarchy => active && !destroyed && (tr.parent == null || tr.parent.go.activeInHierarchy);
        public Scene scene => new Scene(tr.root.go.sceneData);
        internal bool IsLive => !destroyed && tr.root.go.sceneData != null && tr.root.go.sceneData.loaded;
        public bool CompareTag(string t) => tag == t;

        public void SetActive(bool value)
        {
            if (active == value) return;
            active = value;
            Engine.Refresh(this);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            foreach (RequireComponent rc in type.GetCustomAttributes(typeof(RequireComponent), true))
                foreach (Type req in new[] { rc.m_Type0, rc.m_Type1, rc.m_Type2 })
                    if (req != null && GetComponent(req) == null && !req.IsAbstract) AddComponent(req);
            if (typeof(Transform).IsAssignableFrom(type))
            {
                if (type == typeof(RectTransform) && !(tr is RectTransform)) tr.Become(new RectTransform());
                return tr;
            }
            Component c = AddRaw(type);
            Engine.ComponentAdded(c);
            return c;
        }

        internal Component AddRaw(Type type)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            c.go = this;
            comps.Add(c);
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in comps) if (c is T t) return t;
            return default;
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in comps) if (type.IsInstanceOfType(c)) return c;
            return null;
        }


        public T[] GetComponents<T>()
        {
            var l = new List<T>();
            foreach (Component c in comps) if (c is T t) l.Add(t);
            return l.ToArray();
        }

        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            if (!includeInactive && !activeInHierarchy) return default;
            T r = GetComponent<T>();
            if (r != null) return r;
            foreach (Transform ch in tr.children)
                if ((r = ch.go.GetComponentInChildren<T>(includeInactive)) != null) return r;
            return default;
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var l = new List<T>();
            Collect(l, includeInactive);
            return l.ToArray();
        }

        private void Collect<T>(List<T> l, bool inactive)
        {
            if (!inactive && !activeInHierarchy) return;
            foreach (Component c in comps) if (c is T t) l.Add(t);
            foreach (Transform ch in tr.children) ch.go.Collect(l, inactive);
        }

        public T GetComponentInParent<T>(bool includeInactive = false)
        {
            for (Transform t = tr; t != null; t = t.parent)
            {
                if (!includeInactive && !t.go.activeInHierarchy) continue;
                T r = t.go.GetComponent<T>();
                if (r != null) return r;
            }
            return default;
        }

        /// <summary>
        /// Only whole names match here, whereas Unity's GameObject.Find reads a name containing '/'
        /// as a path through the hierarchy.
        /// </summary>
        public static GameObject Find(string name)
        {
            if (name == null) return null;
            foreach (GameObject g in Engine.objects)
                if (g.objName == name && g.IsLive && g.activeInHierarchy) return g;
            return null;
        }

    }

    public class Transform : Component, IEnumerable
    {
        [SerializeField] internal Vector3 m_LocalPosition;
        [SerializeField] internal Quaternion m_LocalRotation = Quaternion.identity;
        [SerializeField] internal Vector3 m_LocalScale = Vector3.one;
        internal Transform par;
        internal List<Transform> children = new List<Transform>();
        public bool hasChanged { get; set; } = true;

        internal void Become(Transform n)
        {
            n.go = go; n.par = par; n.children = children;
            n.m_LocalPosition = m_LocalPosition; n.m_LocalRotation = m_LocalRotation; n.m_LocalScale = m_LocalScale;
            if (par != null) par.children[par.children.IndexOf(this)] = n;
            foreach (Transform c in children) c.par = n;
            go.comps[go.comps.IndexOf(this)] = n;
            go.tr = n;
        }

        private void Changed() => hasChanged = true;

        public Vector3 localPosition { get => m_LocalPosition; set { m_LocalPosition = value; Changed(); } }
        public Quaternion localRotation { get => m_LocalRotation; set { m_LocalRotation = value; Changed(); } }
        public Vector3 localScale { get => m_LocalScale; set { m_LocalScale = value; Changed(); } }
        public Vector3 localEulerAngles { get => m_LocalRotation.eulerAngles; set => localRotation = Quaternion.Euler(value); }

        public Vector3 position
        {
            get => par == null ? m_LocalPosition : par.TransformPoint(m_LocalPosition);
            set => localPosition = par == null ? value : par.InverseTransformPoint(value);
        }

        public Quaternion rotation
        {
            get => par == null ? m_LocalRotation : par.rotation * m_LocalRotation;
            set => localRotation = par == null ? value : Quaternion.Inverse(par.rotation) * value;
        }

        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
        public Vector3 lossyScale => par == null ? m_LocalScale : Vector3.Scale(par.lossyScale, m_LocalScale);
        public Vector3 up => rotation * Vector3.up;
        public Vector3 right => rotation * Vector3.right;

        public Vector3 TransformPoint(Vector3 p)
        {
            Vector3 v = m_LocalPosition + m_LocalRotation * Vector3.Scale(m_LocalScale, p);
            return par == null ? v : par.TransformPoint(v);
        }

        public Vector3 InverseTransformPoint(Vector3 w)
        {
            if (par != null) w = par.InverseTransformPoint(w);
            Vector3 v = Quaternion.Inverse(m_LocalRotation) * (w - m_LocalPosition);
            return new Vector3(Div(v.x, m_LocalScale.x), Div(v.y, m_LocalScale.y), Div(v.z, m_LocalScale.z));
        }

        private static float Div(float a, float b) => b == 0 ? 0 : a / b;

        public void SetPositionAndRotation(Vector3 p, Quaternion r) { position = p; rotation = r; }
        public void Rotate(Vector3 axis, float angle) => localRotation = m_LocalRotation * Quaternion.AngleAxis(angle, axis);

        public Transform parent { get => par; set => SetParent(value); }
        public Transform root { get { Transform t = this; while (t.par != null) t = t.par; return t; } }
        public int childCount => children.Count;
        public Transform GetChild(int i) => children[i];
        /// <summary>
        /// A root reports index 0 here and SetSiblingIndex leaves it in place, whereas Unity orders
        /// root objects within their scene.
        /// </summary>
        public int GetSiblingIndex() => par == null ? 0 : par.children.IndexOf(this);
        public void SetSiblingIndex(int i) { if (par == null) return; par.children.Remove(this); par.children.Insert(Math.Max(0, Math.Min(i, par.children.Count)), this); }
        public void SetAsLastSibling() => SetSiblingIndex(int.MaxValue);
        public void SetAsFirstSibling() => SetSiblingIndex(0);
        public IEnumerator GetEnumerator() => children.ToArray().GetEnumerator();

        /// <summary>
        /// Only direct children whose name equals n match here, whereas Unity's Transform.Find also
        /// follows a path such as "a/b" down the hierarchy.
        /// </summary>
        public Transform Find(string n)
        {
            foreach (Transform c in children) if (c.go.objName == n) return c;
            return null;
        }

        public bool IsChildOf(Transform p)
        {
            for (Transform t = this; t != null; t = t.par) if (t == p) return true;
            return false;
        }

        public void SetParent(Transform p) => SetParent(p, true);

        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (ReferenceEquals(p, null) || p.destroyed) p = null;
            if (p == par || (p != null && p.IsChildOf(this))) return;
            Vector3 wp = position; Quaternion wr = rotation; Vector3 ws = lossyScale;
            bool wasLive = go.IsLive && go.activeInHierarchy;
            SceneData oldScene = root.go.sceneData;
            par?.children.Remove(this);
            par = p;
            p?.children.Add(this);
            if (p == null) go.sceneData = oldScene;
            if (worldPositionStays)
            {
                position = wp; rotation = wr;
                Vector3 ps = p == null ? Vector3.one : p.lossyScale;
                localScale = new Vector3(Div(ws.x, ps.x), Div(ws.y, ps.y), Div(ws.z, ps.z));
            }
            Changed();
            if (wasLive != (go.IsLive && go.activeInHierarchy)) Engine.Refresh(go);
        }
    }

    public sealed class RectTransform : Transform
    {
        [SerializeField] private Vector2 m_SizeDelta = new Vector2(100, 100);
        [SerializeField] private Vector2 m_Pivot = new Vector2(0.5f, 0.5f);
        [SerializeField] private Vector2 m_AnchorMin = new Vector2(0.5f, 0.5f);
        [SerializeField] private Vector2 m_AnchorMax = new Vector2(0.5f, 0.5f);

        public Vector2 sizeDelta { get => m_SizeDelta; set => m_SizeDelta = value; }
        public Vector2 pivot { get => m_Pivot; set => m_Pivot = value; }
        public Vector2 anchorMin { get => m_AnchorMin; set => m_AnchorMin = value; }
        public Vector2 anchorMax { get => m_AnchorMax; set => m_AnchorMax = value; }
        // anchors are not laid out: the anchored position is the local position
        public Vector2 anchoredPosition { get => localPosition; set => localPosition = new Vector3(value.x, value.y, localPosition.z); }
        /// <summary>
        /// The size is sizeDelta alone here, whereas Unity adds the parent rect's size times
        /// (anchorMax - anchorMin), so stretched anchors give a larger rect there.
        /// </summary>
        public Rect rect => new Rect(-m_SizeDelta.x * m_Pivot.x, -m_SizeDelta.y * m_Pivot.y, m_SizeDelta.x, m_SizeDelta.y);
    }
}
