// The driver used by the host program and the tests: boots the game the way Unity's player does, runs frames,
// delivers touches, clicks, keys, text and focus, and describes what a player would see.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using CalsaLio.API;
using CalsaLio.Economy.Customization;
using CalsaLio.Loader;
using CalsaLio.Strange;
using CalsaLio.Windows;
using Planes.CoreModules;
using Planes.Game.Aircrafts;
using Planes.Game.Aircrafts.Collisions;
using Planes.Game.Landing;
using Planes.Game.Score;
using Planes.Game.SoftCurrency;
using Planes.GameInput;
using Planes.UI;
using Planes.Utilities;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace Host
{
    // Positions are WORLD units (the camera shows x -2.81..2.81, y -5..5 at 1080x1920); objects are named as in
    // Screen(): an object's name (without "(Clone)") or a component type name, "name#2" for the 2nd match,
    // "plane1".."planeN" for the planes in the air, or a customization item id such as "PlaneSmall_1".
    public static class Player
    {
        public static float Seconds => Time.unscaledTime;
        public static bool Quit => Engine.QuitRequested;
        public static Action OnFrame;   // called after every frame (the host paces interactive runs with it)

        private static Vector2 touchAt;
        private static GameObject pressed;

        public static void Boot(string prefsPath = null, int seed = 1)
        {
            Engine.Reset();
            DropOldWorldStatics();
            UnityEngine.Random.InitState(seed);
            pressed = null;
            Scenes.Register();
            if (prefsPath != null) PlayerPrefs.Load(prefsPath);
            SceneManager.LoadScene("Core");
            Until(() => SceneManager.GetSceneByName("Gameplay").isLoaded && Object.FindObjectOfType<SplashScreen>() == null, 30);
        }

        // A new Unity play session starts with fresh statics (domain reload); here one process boots many times, so
        // the game's static fields that still point into the old world (objects, coroutines, lists of objects) go.
        private static void DropOldWorldStatics()
        {
            const BindingFlags flags = BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;
            foreach (var field in typeof(Core).Assembly.GetTypes().Where(t => !t.IsGenericTypeDefinition).SelectMany(t => t.GetFields(flags)))
            {
                if (field.IsLiteral) continue;
                if (!field.IsInitOnly && (typeof(Object).IsAssignableFrom(field.FieldType) || field.FieldType == typeof(Coroutine)))
                    field.SetValue(null, null);
                else if (field.GetValue(null) is System.Collections.IList list && field.FieldType.IsGenericType
                         && typeof(Object).IsAssignableFrom(field.FieldType.GetGenericArguments()[0]))
                    list.Clear();
            }
        }

        public static void Frames(int n)
        {
            for (int i = 0; i < n && !Quit; i++)
            {
                Engine.Frame();
                OnFrame?.Invoke();
            }
        }

        public static void Wait(float seconds) => Frames(Mathf.Max(1, Mathf.RoundToInt(seconds / Engine.Step)));

        // Runs frames until the condition holds (true) or the time is up (false).
        public static bool Until(Func<bool> done, float maxSeconds = 60)
        {
            for (float t = 0; t < maxSeconds && !Quit; t += Engine.Step)
            {
                if (done()) return true;
                Frames(1);
            }
            return done();
        }

        // The object is shown and, if it is a button, can be pressed (no window above it).
        public static bool Ready(string name) => Find(name) is GameObject go && (go.GetComponent<Button>() is Button b ? b.IsInteractable() && !Covered(go) : true);

        public static bool Click(string name)
        {
            var go = Find(name);
            GameObject handled = null;
            if (go != null) Engine.Deliver(() => handled = Covered(go) ? null : EventSystem.SendClick(go));
            Frames(1);
            return handled != null;
        }

        // A finger down at a point or on an object; on a UI object it presses that object, elsewhere the game area.
        public static bool Down(float x, float y) => Press(new Vector2(x, y), null);

        public static bool Down(string name)
        {
            var go = Find(name);
            return go != null && Press(go.transform.position, go.transform is RectTransform ? go : null);
        }

        private static bool Press(Vector2 at, GameObject ui)
        {
            touchAt = at;
            Input.SetTouch(ToScreen(at));
            Engine.Deliver(() =>
            {
                var go = ui ?? Object.FindObjectOfType<InputController>()?.gameObject;
                pressed = Covered(go) ? null : EventSystem.SendPointerDown(go);
            });
            Frames(1);
            return pressed != null;
        }

        // The backdrop of the top open window (on the windows canvas, above the game UI) takes every press outside it.
        private static bool Covered(GameObject go)
        {
            var top = Live().Select(g => g.GetComponent<Window>()).LastOrDefault(w => w != null);
            return top != null && go != null && !go.transform.IsChildOf(top.transform);
        }

        // Drags the held finger to a point or an object, one step of at most 0.3 world units per frame.
        public static void Move(float x, float y)
        {
            Vector2 from = touchAt, to = new Vector2(x, y);
            int steps = Mathf.Max(1, Mathf.CeilToInt(Vector2.Distance(from, to) / 0.3f));
            for (int i = 1; i <= steps; i++)
            {
                touchAt = Vector3.Lerp(from, to, (float)i / steps);
                Input.SetTouch(ToScreen(touchAt));
                Frames(1);
            }
        }

        // An object, or "x y".
        public static bool Move(string name)
        {
            var xy = name.Split(' ');
            if (xy.Length == 2) { Move(float.Parse(xy[0], CultureInfo.InvariantCulture), float.Parse(xy[1], CultureInfo.InvariantCulture)); return true; }
            var go = Find(name);
            if (go == null) return false;
            Move(go.transform.position.x, go.transform.position.y);
            return true;
        }

        public static void Up()
        {
            Input.SetTouch(null);
            var up = pressed;
            if (up != null) Engine.Deliver(() => EventSystem.SendPointerUp(up));
            pressed = null;
            Frames(1);
        }

        // Draws a path: finger down on `from`, through the given objects or "x y" points, up.
        public static void Drag(string from, params string[] through)
        {
            Down(from);
            foreach (string p in through) Move(p);
            Up();
        }

        // Draws the plane a straight path to the runway of its type, from the far side round a point off the approach end.
        public static bool Land(string plane)
        {
            var a = Find(plane)?.GetComponent<Aircraft>();
            var strip = Object.FindObjectsOfType<LandingStrip>().FirstOrDefault(s => s.Type == a?.TargetStripType);
            if (strip == null || !Down(plane)) return false;
            Vector2 start = strip.gameObject.Kid("Start").transform.position, end = strip.gameObject.Kid("End").transform.position;
            Vector2 at = strip.transform.position, approach = start + (start - end).normalized * 0.8f;
            if (Vector3.Dot(touchAt - at, start - end) < 0) Move(approach.x, approach.y);
            Move(at.x, at.y);
            Up();
            return true;
        }

        public static void Key(KeyCode key)
        {
            Input.PressKey(key);
            Frames(1);
        }

        public static bool Type(string name, string text)
        {
            var field = Find(name)?.GetComponentInChildren<InputField>();
            if (field != null) Engine.Deliver(() => field.Submit(text));
            Frames(1);
            return field != null;
        }

        public static void Focus(bool focused)
        {
            Engine.Broadcast("OnApplicationFocus", focused);
            Frames(1);
        }

        public static Vector2 ToScreen(Vector2 world) => Camera.main != null ? (Vector2)Camera.main.WorldToScreenPoint(world) : world;

        // ---- finding objects
        public static List<Aircraft> Aircrafts() =>
            Object.FindObjectOfType<Core>() == null ? new List<Aircraft>() : Core.Game.ATC.AircraftsInAir.Where(a => a != null).ToList();

        private static IEnumerable<GameObject> Live()
        {
            IEnumerable<GameObject> Walk(Transform t) =>
                t.gameObject.activeInHierarchy ? new[] { t.gameObject }.Concat(t.Cast<Transform>().SelectMany(Walk)) : new GameObject[0];
            foreach (string scene in new[] { "Core", "GameplayUI", "Gameplay" })
                foreach (GameObject root in SceneManager.GetSceneByName(scene).GetRootGameObjects())
                    foreach (GameObject go in Walk(root.transform)) yield return go;
        }

        private static string Name(GameObject go) => go.name.Replace("(Clone)", "");

        private static bool Matches(GameObject go, string name) =>
            Name(go) == name || go.GetComponents<Component>().Any(c => c != null && c.GetType().Name == name)
            || go.GetComponent<CustomizationItemButton>()?.ID?.itemID == name;

        public static GameObject Find(string name)
        {
            if (name.StartsWith("plane") && int.TryParse(name.Substring(5), out int n))
                return Aircrafts().Where(a => !a.IsLanding).ElementAtOrDefault(n - 1)?.gameObject;
            int hash = name.IndexOf('#'), k = 1;
            if (hash > 0 && int.TryParse(name.Substring(hash + 1), out k)) name = name.Substring(0, hash);
            return Live().Where(go => Matches(go, name)).ElementAtOrDefault(k - 1);
        }

        // ---- what the player sees
        private static string F2(float v) => v.ToString("0.00", CultureInfo.InvariantCulture);
        private static string At(Vector3 p) => $"({F2(p.x)}, {F2(p.y)})";

        private static object Get(object o, string member)
        {
            const BindingFlags all = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
            var t = o.GetType();
            try { return (object)t.GetProperty(member, all)?.GetValue(o) ?? t.GetField(member, all)?.GetValue(o); }
            catch (TargetInvocationException) { return false; }   // e.g. a path not set up before its first frame
        }

        public static string Screen()
        {
            var sb = new StringBuilder();
            sb.Append($"-- {F2(Seconds)}s");
            var core = Object.FindObjectOfType<Core>();
            if (core != null && HApi.Gameplay != null)
            {
                var level = Core.Game.LevelController.LvlData;
                sb.Append($" | level {level.LevelNumber}{(Core.Tutorial != null ? " (tutorial)" : "")}")
                  .Append($" | landed {ScoreController.LevelScore}/{level.AircraftsToLandCount} | coins {HApi.Economy.GetSoftCurrency()}")
                  .Append($" | best {HApi.Gameplay.GetBestScore()} | speed x{F2(Time.timeScale)}");
            }
            if (Quit) sb.Append(" | quit");
            sb.AppendLine();

            var sections = new Dictionary<string, List<string>> { ["ui"] = new List<string>() };
            var world = new List<string>();
            var seen = new Dictionary<string, int>();
            string Label(GameObject go)
            {
                string n = go.GetComponent<HToggle>()?.GetType().Name ?? Name(go);
                seen[n] = seen.TryGetValue(n, out int c) ? c + 1 : 1;
                return seen[n] > 1 ? n + "#" + seen[n] : n;
            }
            foreach (GameObject go in Live())
            {
                var window = go.GetComponentInParent<Window>();
                string key = window != null ? window.GetType().Name : "ui";
                if (!sections.TryGetValue(key, out List<string> list)) sections[key] = list = new List<string>();
                var item = go.GetComponentInParent<CustomizationItemButton>();
                if (item != null && item.gameObject != go) continue;
                if (item != null)
                {
                    bool owned = !go.Kid("Description/Price").activeSelf;
                    bool active = go.Kid("Description/ActiveSign").activeSelf;
                    list.Add($"[{item.ID?.itemID}{(go.Kid("GiftSign").activeSelf ? " gift" : owned ? " owned" : " price " + go.Kid("Description/Price/PriceText").GetComponent<Text>().text)}{(active ? " active" : "")}]");
                }
                else if (go.GetComponent<Toggle>() is Toggle tg) list.Add($"[{Label(go)} {(tg.isOn ? "on" : "off")}]");
                else if (go.GetComponent<InputField>() is InputField f) list.Add($"{Label(go)}: [{f.text}]");
                else if (go.GetComponent<Button>() is Button bt && go.transform.localScale.x > 0.01f)
                    list.Add($"[{Label(go)}{(bt.interactable ? "" : " (off)")}]");
                else if (go.GetComponent<Text>() is Text tx && tx.enabled && tx.text != "" && go.name != "Label")
                    list.Add(go.name == "Title" ? $"\"{tx.text}\"" : $"{Label(go)}: \"{tx.text.Replace("\n", " ")}\"");
                else if (go.GetComponent<LandingStrip>() != null)
                    world.Add($"strip {Name(go)} {At(go.transform.position)}"
                        + (go.GetComponentInChildren<CanvasGroup>() is CanvasGroup g && g.alpha > 0.5f ? " indicator" : "")
                        + (go.GetComponentsInChildren<LandingLight>().Any(l => l.transform.childCount > 0 && l.transform.GetChild(0).gameObject.activeSelf) ? " lights" : ""));
                else if (go.GetComponent<Collectible>() != null) world.Add($"coin {At(go.transform.position)}");
                else if (go.GetComponent<OffscreenIndicator>() != null && go.GetComponentInChildren<Image>() is Image arrow && arrow.enabled)
                    world.Add($"arrow at screen ({Mathf.RoundToInt(go.transform.position.x)}, {Mathf.RoundToInt(go.transform.position.y)})");
            }
            int i = 0;
            world.InsertRange(0, Aircrafts().OrderBy(a => a.IsLanding).Select(a =>
            {
                string state = a.IsLanding ? "on strip" : (bool)Get(a.AutoPilot, "IsFlyingToStrip") ? "to strip"
                    : (bool)Get(Get(a.AutoPilot, "airPath"), "Exists") ? "on path" : "flying";
                if (a.GetComponentInChildren<CollisionIncidator>() is CollisionIncidator ci && (bool)Get(ci, "isInCollisionRange")) state += ", WARNING";
                var v = Camera.main.WorldToViewportPoint(a.transform.position);
                if (v.x < 0 || v.x > 1 || v.y < 0 || v.y > 1) state += ", off screen";
                return $"{(a.IsLanding ? "landing" : "plane" + ++i)} {Name(a.gameObject)} {At(a.transform.position)} heading {Mathf.RoundToInt(a.transform.eulerAngles.z) % 360} {state}";
            }).ToList());
            foreach (var kv in sections.Where(kv => kv.Value.Count > 0 || kv.Key != "ui").OrderBy(kv => kv.Key == "ui"))
                sb.Append(kv.Key == "ui" ? "ui: " : "window " + kv.Key + ": ").AppendLine(string.Join("  ", kv.Value));
            foreach (string w in world) sb.AppendLine(w);
            return sb.ToString().TrimEnd() + "\n";
        }
    }
}
