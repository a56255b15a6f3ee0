// Stand-in for UnityEngine (Unity engine): the player loop (Engine), messages, coroutines and yield instructions.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        public static float Step = 1f / 30f;
        public static bool QuitRequested { get; internal set; }
        public static readonly List<Exception> Errors = new List<Exception>();  // exceptions thrown by messages/coroutines
        public static event Action<float> PhysicsStep;
        public static event Action<float, float> TweenStep;
        public static event Action FrameEnd;
        public static event Action Resetting;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> routines = new List<Coroutine>();
        internal static readonly List<Object> toDestroy = new List<Object>();
        internal static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();
        private static readonly List<(float at, bool scaled, Action a)> invokes = new List<(float, bool, Action)>();
        private static readonly List<GameObject> unborn = new List<GameObject>();
        private static readonly List<Action> inputs = new List<Action>();
        private static int building;
        internal static SceneData buildScene;

        public static void RegisterScene(string name, Action build) => SceneManager.builders[name] = build;
        public static void RegisterAsset(string name, Object asset) => assets[name] = asset;
        public static void Invoke(float realSeconds, Action a) => Invoke(realSeconds, a, false);
        internal static void Invoke(float s, Action a, bool scaled) => invokes.Add(((scaled ? Time.time : Time.realtimeSinceStartup) + s, scaled, a));

        // Host: runs `a` in the next frame where Unity's event system handles input: after the pending Starts, before Update.
        public static void Deliver(Action a) => inputs.Add(a);

        public static GameObject NewPrefab(string name)
        {
            var go = new GameObject(name);
            go.sceneData = null;
            go.isPrefab = true;
            return go;
        }

        // Runs `build` with waking deferred: objects created inside are woken together afterwards.
        public static void Build(Action build)
        {
            building++;
            try { build(); }
            finally
            {
                if (--building == 0)
                {
                    var list = unborn.ToArray();
                    unborn.Clear();
                    foreach (GameObject g in list) g.born = true;
                    foreach (GameObject g in list) Refresh(g, false);
                }
            }
        }

        internal static void Created(GameObject go)
        {
            objects.Add(go);
            go.sceneData = buildScene ?? SceneManager.Active;
            if (building > 0) { go.born = false; unborn.Add(go); }
        }

        internal static void ComponentAdded(Component c)
        {
            if (c is MonoBehaviour m && c.go.born) RefreshOne(m);
        }

        internal static void Refresh(GameObject go, bool deep = true)
        {
            if (go.born)
                foreach (Component c in go.comps.ToArray())
                    if (c is MonoBehaviour m) RefreshOne(m);
            if (!go.activeInHierarchy || !go.IsLive)
            {
                foreach (Coroutine r in routines) if (r.owner != null && r.owner.go == go) r.done = true;
                foreach (Component c in go.comps) if (c is Rigidbody2D b) b.pending = null;   // re-enabled, a body starts from its Transform
            }
            if (deep) foreach (Transform t in go.tr.children.ToArray()) Refresh(t.go);
        }

        internal static void RefreshOne(MonoBehaviour m)
        {
            GameObject go = m.go;
            if (m.destroyed || go == null || !go.born) return;
            if (!m.awoken && go.IsLive && go.activeInHierarchy)
            {
                m.awoken = true;
                behaviours.Add(m);
                SendMessage(m, "Awake");
            }
            bool run = m.awoken && !m.destroyed && m.enabled && go.IsLive && go.activeInHierarchy;
            if (run == m.running) return;
            m.running = run;
            SendMessage(m, run ? "OnEnable" : "OnDisable");
        }

        // ---- messages ----
        private static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();

        private static MethodInfo Find(Type type, string name, int argc)
        {
            if (methods.TryGetValue((type, name, argc), out MethodInfo mi)) return mi;
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(ScriptableObject) && mi == null; t = t.BaseType)
                foreach (MethodInfo c in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (c.Name == name && c.GetParameters().Length == argc) { mi = c; break; }
            return methods[(type, name, argc)] = mi;
        }

        internal static bool Has(Object o, string name) => Find(o.GetType(), name, 0) != null;

        internal static void SendRaw(Object o, string name, params object[] args)
        {
            MethodInfo mi = Find(o.GetType(), name, args.Length);
            if (mi == null) return;
            object r;
            try { r = mi.Invoke(o, args); }
            catch (TargetInvocationException e) { Fail(e.InnerException); return; }
            // Any message whose method returns an IEnumerator starts a coroutine here, whereas
            // Unity allows that for Start but reports a script error for Awake and Update.
            if (r is IEnumerator e2 && o is MonoBehaviour mb) mb.StartCoroutine(e2);
        }

        internal static void SendMessage(Component c, string name, params object[] args) => SendRaw(c, name, args);

        public static void Send(GameObject go, string name, params object[] args)
        {
            if (go == null) return;
            foreach (Component c in go.comps.ToArray())
                if (c is MonoBehaviour m && m.running && !m.destroyed) SendRaw(m, name, args);
        }

        // Sends a message to every enabled behaviour on live objects (e.g. OnApplicationFocus, OnApplicationPause).
        public static void Broadcast(string name, params object[] args)
        {
            foreach (MonoBehaviour m in behaviours.ToArray()) if (m.running && !m.destroyed) SendRaw(m, name, args);
        }

        private static void Fail(Exception e)
        {
            Errors.Add(e);
            Debug.LogException(e);
        }

        private static void Guarded(Action a)
        {
            try { a(); } catch (Exception e) { Fail(e); }
        }

        // ---- frame ----
        public static void Frame()
        {
            // Every frame lasts exactly Step seconds, and real time advances by the same step,
            // whereas Unity measures its deltas and realtimeSinceStartup from the wall clock.
            Time.unscaledDeltaTime = Step;
            Time.deltaTime = Step * Time.timeScale;
            Time.time += Time.deltaTime;
            Time.unscaledTime += Step;
            Time.realtimeSinceStartup += Step;
            Time.frameCount++;
            SceneManager.RunPending();
            // Physics advances exactly once per frame by that frame's delta, whereas Unity runs
            // fixed steps of Time.fixedDeltaTime, zero or more of them per frame.
            PhysicsStep?.Invoke(Time.deltaTime);
            behaviours.RemoveAll(b => b.destroyed);
            foreach (MonoBehaviour m in behaviours.ToArray())
                if (m.running && !m.started && !m.destroyed) { m.started = true; SendRaw(m, "Start"); }
            Action[] input = inputs.ToArray();
            inputs.Clear();
            foreach (Action a in input) Guarded(a);
            foreach (MonoBehaviour m in behaviours.ToArray())
                if (m.running && m.started && !m.destroyed) SendRaw(m, "Update");
            TweenStep?.Invoke(Time.deltaTime, Time.unscaledDeltaTime);
            RunRoutines(false);
            foreach (MonoBehaviour m in behaviours.ToArray())
                if (m.running && m.started && !m.destroyed) SendRaw(m, "LateUpdate");
            foreach (var inv in invokes.ToArray())
                if (inv.at <= (inv.scaled ? Time.time : Time.realtimeSinceStartup) && invokes.Remove(inv)) Guarded(inv.a);
            RunRoutines(true);
            DestroyPending();
            FrameEnd?.Invoke();
        }

        internal static void DestroyPending()
        {
            while (toDestroy.Count > 0)
            {
                Object[] l = toDestroy.ToArray();
                toDestroy.Clear();
                foreach (Object o in l) DestroyNow(o);
            }
        }

        internal static void DestroyNow(Object o)
        {
            if (o.destroyed) return;
            if (o is GameObject go)
            {
                KillGo(go);
                Transform p = go.tr.par;
                if (p != null) p.children.Remove(go.tr);
            }
            else if (o is Component c)
            {
                // Destroying a Transform here destroys its whole GameObject, whereas Unity refuses
                // it with an error and destroys nothing.
                if (c is Transform) { DestroyNow(c.go); return; }
                Kill(c);
                c.go.comps.Remove(c);
            }
            else o.destroyed = true;
        }

        private static void Kill(Component c)
        {
            if (c is MonoBehaviour m)
            {
                if (m.running) { m.running = false; SendRaw(m, "OnDisable"); }
                if (m.awoken) SendRaw(m, "OnDestroy");
                StopRoutines(m);
            }
            c.destroyed = true;
        }

        private static void KillGo(GameObject go)
        {
            foreach (Component c in go.comps.ToArray()) if (!(c is Transform)) Kill(c);
            foreach (Transform t in go.tr.children.ToArray()) KillGo(t.go);
            go.destroyed = go.tr.destroyed = true;
            objects.Remove(go);
        }

        internal static List<Object> FindAll(Type type)
        {
            var l = new List<Object>();
            foreach (GameObject g in objects.ToArray())
                if (g.IsLive && g.activeInHierarchy)
                {
                    if (type.IsInstanceOfType(g)) l.Add(g);
                    foreach (Component c in g.comps) if (type.IsInstanceOfType(c)) l.Add(c);
                }
            return l;
        }

        public static void Reset()
        {
            Resetting?.Invoke();
            foreach (GameObject g in objects) { g.destroyed = true; foreach (Component c in g.comps) c.destroyed = true; }
            foreach (Object a in assets.Values) a.destroyed = true;
            objects.Clear(); behaviours.Clear(); routines.Clear(); toDestroy.Clear(); invokes.Clear(); unborn.Clear(); inputs.Clear(); assets.Clear();
            building = 0; buildScene = null; QuitRequested = false; Errors.Clear();
            Time.Clear(); Application.Clear(); Screen.Clear(); PlayerPrefs.Clear(); Resources.Clear(); SceneManager.Clear();
        }

        // ---- coroutines ----
        internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator e)
        {
            var c = new Coroutine { owner = owner, root = e };
            c.stack.Push(e);
            routines.Add(c);
            Advance(c);
            return c;
        }

        internal static void StopRoutines(MonoBehaviour m)
        {
            foreach (Coroutine c in routines) if (c.owner == m) c.done = true;
        }

        private static void Advance(Coroutine c)
        {
            c.frame = Time.frameCount;
            while (!c.done)
            {
                IEnumerator top = c.stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Fail(e); c.done = true; return; }
                if (!more)
                {
                    c.stack.Pop();
                    if (c.stack.Count == 0) c.done = true;
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator sub) { c.stack.Push(sub); continue; }
                if (y is Coroutine co && co.done) continue;
                c.wait = y;
                if (y is WaitForSeconds w) c.until = Time.time + w.seconds;
                return;
            }
        }

        private static void RunRoutines(bool endOfFrame)
        {
            routines.RemoveAll(r => r.done);
            foreach (Coroutine c in routines.ToArray())
            {
                if (c.done) continue;
                MonoBehaviour o = c.owner;
                if (o.destroyed || !o.go.activeInHierarchy || !o.go.IsLive) { c.done = true; continue; }
                object w = c.wait;
                if ((w is WaitForEndOfFrame) != endOfFrame) continue;
                if (!endOfFrame && c.frame == Time.frameCount) continue;
                bool ready = w switch
                {
                    WaitForSeconds _ => Time.time >= c.until,
                    Coroutine co => co.done,
                    AsyncOperation op => op.isDone,
                    _ => true
                };
                if (ready) { c.wait = null; Advance(c); }
            }
        }
    }

    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator root;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal object wait;
        internal float until;
        internal int frame;
        internal bool done;
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current => null;
        public bool MoveNext() => keepWaiting;
        public virtual void Reset() { }
    }

    public sealed class WaitUntil : CustomYieldInstruction
    {
        private readonly Func<bool> predicate;
        public WaitUntil(Func<bool> predicate) => this.predicate = predicate;
        public override bool keepWaiting => !predicate();
    }


    public class WaitForSecondsRealtime : CustomYieldInstruction
    {
        private float until = -1;
        public float waitTime { get; set; }
        public WaitForSecondsRealtime(float time) => waitTime = time;

        public override bool keepWaiting
        {
            get
            {
                if (until < 0) until = Time.realtimeSinceStartup + waitTime;
                if (Time.realtimeSinceStartup < until) return true;
                until = -1;
                return false;
            }
        }
    }
}
