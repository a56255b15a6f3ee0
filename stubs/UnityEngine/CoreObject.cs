// Stand-in for UnityEngine (Unity engine): Object, Component, Behaviour, MonoBehaviour, ScriptableObject.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed, pendingDestroy;
        internal string objName = "";
        private static int nextId;
        private readonly int id = ++nextId;

        public string name
        {
            get => this is Component c ? c.go?.objName : objName;
            set { if (this is Component c) c.go.objName = value; else objName = value; }
        }

        public int GetInstanceID() => id;
        private static bool IsNull(Object o) => ReferenceEquals(o, null) || o.destroyed;
        public static bool operator ==(Object a, Object b) => IsNull(a) || IsNull(b) ? IsNull(a) && IsNull(b) : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !IsNull(o);
        public override bool Equals(object o) => o is Object x ? this == x : o == null && destroyed;
        public override int GetHashCode() => id;
        public override string ToString() => IsNull(this) ? "null" : name + " (" + GetType().FullName + ")";

        public static T Instantiate<T>(T original) where T : Object => (T)Clone.Copy(original, null, false, default, default);
        public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)Clone.Copy(original, parent, false, default, default);
        /// <summary>
        /// worldPositionStays is ignored: this overload copies exactly as Instantiate(original,
        /// parent) does, whereas Unity keeps the clone's world pose when it is true and its local
        /// pose when it is false.
        /// </summary>
        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object => (T)Clone.Copy(original, parent, false, default, default);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => (T)Clone.Copy(original, null, true, position, rotation);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object => (T)Clone.Copy(original, parent, true, position, rotation);
        public static Object Instantiate(Object original) => Clone.Copy(original, null, false, default, default);
        public static Object Instantiate(Object original, Transform parent) => Clone.Copy(original, parent, false, default, default);

        public static void Destroy(Object obj)
        {
            if (IsNull(obj) || obj.pendingDestroy) return;
            obj.pendingDestroy = true;
            Engine.toDestroy.Add(obj);
        }

        public static void Destroy(Object obj, float t)
        {
            if (t <= 0) Destroy(obj); else Engine.Invoke(t, () => Destroy(obj), true);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.go;
            if (go == null) return;
            go = go.transform.root.gameObject;
            if (go.sceneData != null) go.sceneData = SceneManagement.SceneManager.Ddol;
        }

        public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));
        public static T[] FindObjectsOfType<T>() where T : Object => Engine.FindAll(typeof(T)).ConvertAll(o => (T)o).ToArray();

        public static Object FindObjectOfType(Type type)
        {
            List<Object> l = Engine.FindAll(type);
            return l.Count > 0 ? l[0] : null;
        }
    }

    public class Component : Object
    {
        internal GameObject go;
        public GameObject gameObject => go;
        public Transform transform => go?.transform;
        public T GetComponent<T>() => go.GetComponent<T>();
        public Component GetComponent(Type t) => go.GetComponent(t);
        public T[] GetComponents<T>() => go.GetComponents<T>();
        public T GetComponentInChildren<T>(bool includeInactive = false) => go.GetComponentInChildren<T>(includeInactive);
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => go.GetComponentsInChildren<T>(includeInactive);
        public T GetComponentInParent<T>(bool includeInactive = false) => go.GetComponentInParent<T>(includeInactive);
    }

    public class Behaviour : Component
    {
        [SerializeField] private bool m_Enabled = true;

        public bool enabled
        {
            get => m_Enabled;
            set
            {
                if (m_Enabled == value) return;
                m_Enabled = value;
                if (this is MonoBehaviour m) Engine.RefreshOne(m);
                OnEnabledChanged();
            }
        }

        public bool isActiveAndEnabled => m_Enabled && go != null && go.activeInHierarchy && !destroyed;
        // hook for built-in behaviours (U2) that track their own enabled state
        internal protected virtual void OnEnabledChanged() { }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started, running;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (routine == null) return null;
            if (go == null || !go.activeInHierarchy || destroyed)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                return null;
            }
            return Engine.StartRoutine(this, routine);
        }

        public void StopCoroutine(Coroutine routine) { if (routine != null && routine.owner == this) routine.done = true; }

        public void StopCoroutine(IEnumerator routine)
        {
            foreach (Coroutine c in Engine.routines)
                if (c.owner == this && c.root == routine) c.done = true;
        }

        public void StopAllCoroutines() => Engine.StopRoutines(this);
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject => (T)CreateInstance(typeof(T));

        public static ScriptableObject CreateInstance(Type type)
        {
            var so = (ScriptableObject)Activator.CreateInstance(type, true);
            Engine.SendRaw(so, "Awake");
            Engine.SendRaw(so, "OnEnable");
            return so;
        }
    }
}
