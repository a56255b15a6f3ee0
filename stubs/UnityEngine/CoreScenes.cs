// Stand-in for UnityEngine.SceneManagement (Unity engine): scenes built by host-registered builders.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine
{
    public class AsyncOperation : YieldInstruction
    {
        internal Action run;
        public bool isDone { get; internal set; }
        /// <summary>
        /// Jumps from 0 straight to 1 when Finish runs, whereas Unity reports progress rising
        /// during the load and holds it at 0.9 while activation is withheld.
        /// </summary>
        public float progress => isDone ? 1f : 0f;
        /// <summary>
        /// Stored but never read: Finish runs the load regardless, while in Unity false keeps the
        /// scene from activating and leaves isDone false.
        /// </summary>
        public bool allowSceneActivation { get; set; } = true;
        public event Action<AsyncOperation> completed;

        internal void Finish()
        {
            run?.Invoke();
            isDone = true;
            completed?.Invoke(this);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    internal sealed class SceneData
    {
        internal string name;
        internal bool loaded;
        internal int handle;
        private static int next;
        internal SceneData(string n) { name = n; handle = ++next; }
    }

    public enum LoadSceneMode { Single, Additive }

    public struct Scene : IEquatable<Scene>
    {
        internal readonly SceneData d;
        internal Scene(SceneData d) => this.d = d;
        public string name => d?.name;
        public bool isLoaded => d != null && d.loaded;
        public int handle => d?.handle ?? 0;
        public bool IsValid() => d != null;

        public GameObject[] GetRootGameObjects()
        {
            var l = new List<GameObject>();
            foreach (GameObject g in Engine.objects) if (g.tr.par == null && g.sceneData == d && d != null) l.Add(g);
            return l.ToArray();
        }

        public static bool operator ==(Scene a, Scene b) => a.d == b.d;
        public static bool operator !=(Scene a, Scene b) => a.d != b.d;
        public bool Equals(Scene o) => d == o.d;
        public override bool Equals(object o) => o is Scene s && s.d == d;
        public override int GetHashCode() => handle;
    }

    public static class SceneManager
    {
        internal static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        private static readonly List<SceneData> scenes = new List<SceneData>();
        private static readonly List<AsyncOperation> pending = new List<AsyncOperation>();
        internal static SceneData Active, Ddol;

        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;
        public static event UnityAction<Scene> sceneUnloaded;

        static SceneManager() => Clear();


        internal static void Clear()
        {
            scenes.Clear(); pending.Clear();
            sceneLoaded = null; sceneUnloaded = null;
            Active = new SceneData("Untitled") { loaded = true };
            scenes.Add(Active);
            Ddol = new SceneData("DontDestroyOnLoad") { loaded = true };
        }

        public static int sceneCount => scenes.Count;
        public static Scene GetActiveScene() => new Scene(Active);


        public static Scene GetSceneByName(string name)
        {
            foreach (SceneData s in scenes) if (s.name == name) return new Scene(s);
            return default;
        }

        public static void MoveGameObjectToScene(GameObject go, Scene scene)
        {
            if (go == null || !scene.isLoaded || go.tr.par != null) return;
            bool was = go.IsLive;
            go.sceneData = scene.d;
            if (was != go.IsLive) Engine.Refresh(go);
        }

        public static void LoadScene(string sceneName) => LoadScene(sceneName, LoadSceneMode.Single);
        public static void LoadScene(string sceneName, LoadSceneMode mode) => Load(sceneName, mode);

        public static AsyncOperation LoadSceneAsync(string sceneName) => LoadSceneAsync(sceneName, LoadSceneMode.Single);

        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
        {
            if (!builders.ContainsKey(sceneName)) { Debug.LogError("Scene '" + sceneName + "' couldn't be loaded"); return null; }
            var op = new AsyncOperation { run = () => Load(sceneName, mode) };
            pending.Add(op);
            return op;
        }

        public static AsyncOperation UnloadSceneAsync(string sceneName) => UnloadSceneAsync(GetSceneByName(sceneName));

        public static AsyncOperation UnloadSceneAsync(Scene scene)
        {
            // The last loaded scene can be unloaded here, which leaves Active null, whereas Unity
            // refuses to unload the only loaded scene and returns null.
            if (!scene.isLoaded) return null;
            var op = new AsyncOperation { run = () => Unload(scene.d) };
            pending.Add(op);
            return op;
        }


        internal static void RunPending()
        {
            AsyncOperation[] ops = pending.ToArray();
            pending.Clear();
            foreach (AsyncOperation op in ops) op.Finish();
        }

        private static void Unload(SceneData s)
        {
            if (!s.loaded) return;
            foreach (GameObject g in new Scene(s).GetRootGameObjects()) Engine.DestroyNow(g);
            s.loaded = false;
            scenes.Remove(s);
            if (Active == s) Active = scenes.Count > 0 ? scenes[0] : null;
            sceneUnloaded?.Invoke(new Scene(s));
        }

        private static void Load(string name, LoadSceneMode mode)
        {
            if (!builders.TryGetValue(name, out Action build)) { Debug.LogError("Scene '" + name + "' couldn't be loaded"); return; }
            var s = new SceneData(name) { loaded = true };
            if (mode == LoadSceneMode.Single)
            {
                foreach (SceneData old in scenes.ToArray()) Unload(old);
                Engine.DestroyPending();
            }
            scenes.Add(s);
            if (mode == LoadSceneMode.Single || Active == null) Active = s;
            SceneData outer = Engine.buildScene;
            Engine.buildScene = s;
            try { Engine.Build(build); }
            finally { Engine.buildScene = outer; }
            sceneLoaded?.Invoke(new Scene(s), mode);
        }
    }
}
