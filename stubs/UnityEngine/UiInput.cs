// Stand-in for UnityEngine input and camera (Unity engine): Input (set by the host per frame), Touch, KeyCode, Camera.
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public enum KeyCode
    {
        /// <summary>
        /// Only these key codes exist here; Unity's enum defines every key, with the same values
        /// for these.
        /// </summary>
        None = 0, Backspace = 8, Return = 13, Escape = 27, Space = 32, Mouse0 = 323
    }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public Vector2 deltaPosition { get; set; }
        public TouchPhase phase { get; set; }
        public int tapCount { get; set; }
    }

    public static class Input
    {
        private static bool touching, releaseAfterBegan;
        private static Touch touch;
        private static bool mouseHeld, mouseDown, mouseUp;
        private static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>(), keysUp = new HashSet<KeyCode>(), keysHeld = new HashSet<KeyCode>();

        /// <summary>
        /// The flag is only stored: there is never more than one touch, whatever its value, while
        /// Unity reports several touches when it is true.
        /// </summary>
        public static bool multiTouchEnabled { get; set; } = true;
        public static Vector3 mousePosition { get; private set; }
        public static int touchCount => touching ? 1 : 0;
        public static Touch[] touches => touching ? new[] { touch } : new Touch[0];
        public static Touch GetTouch(int index) => index == 0 && touching ? touch : throw new System.ArgumentException("Index out of bounds.");
        /// <summary>
        /// Only the left button (0) is tracked; Unity also reports the right (1) and middle (2)
        /// buttons.
        /// </summary>
        public static bool GetMouseButton(int button) => button == 0 && mouseHeld;
        public static bool GetMouseButtonDown(int button) => button == 0 && mouseDown;
        public static bool GetMouseButtonUp(int button) => button == 0 && mouseUp;
        public static bool GetKey(KeyCode key) => keysHeld.Contains(key) || keysDown.Contains(key);
        public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);
        public static bool GetKeyUp(KeyCode key) => keysUp.Contains(key);

        // Host: one finger held at a screen position, or released (null). Began on the first frame, Moved when
        // the position changes, Stationary otherwise, Ended during the frame after release, then gone.
        // Touches also drive the mouse (as on a device).
        public static void SetTouch(Vector2? position)
        {
            if (position.HasValue)
            {
                Vector2 p = position.Value;
                if (!touching || touch.phase == TouchPhase.Ended)
                {
                    touching = true; releaseAfterBegan = false;
                    touch = new Touch { fingerId = 0, position = p, phase = TouchPhase.Began, tapCount = 1 };
                }
                else if (p != touch.position)
                {
                    touch.deltaPosition = p - touch.position;
                    touch.position = p;
                    if (touch.phase != TouchPhase.Began) touch.phase = TouchPhase.Moved;
                }
                SetMouse(p, true);
            }
            else if (touching)
            {
                if (touch.phase == TouchPhase.Began) releaseAfterBegan = true;
                else touch.phase = TouchPhase.Ended;
                SetMouse(touch.position, false);
            }
        }

        // Host: mouse position and left button; Down/Up are derived and last one frame.
        public static void SetMouse(Vector3 position, bool held)
        {
            mousePosition = position;
            if (held && !mouseHeld) mouseDown = true;
            if (!held && mouseHeld) mouseUp = true;
            mouseHeld = held;
        }

        // Host: the key is down, held and up during the next frame.
        public static void PressKey(KeyCode key) { keysDown.Add(key); keysUp.Add(key); }

        // Host: hold or release a key (GetKey; Down/Up for one frame on change).
        public static void SetKey(KeyCode key, bool held)
        {
            if (held && keysHeld.Add(key)) keysDown.Add(key);
            if (!held && keysHeld.Remove(key)) keysUp.Add(key);
        }

        [ModuleInitializer]
        internal static void Init()
        {
            Engine.FrameEnd += () =>
            {
                mouseDown = mouseUp = false;
                keysDown.Clear(); keysUp.Clear();
                if (!touching) return;
                touch.deltaPosition = Vector2.zero;
                if (touch.phase == TouchPhase.Ended) touching = false;
                else if (releaseAfterBegan) { touch.phase = TouchPhase.Ended; releaseAfterBegan = false; }
                else touch.phase = TouchPhase.Stationary;
            };
            Engine.Resetting += () =>
            {
                touching = releaseAfterBegan = mouseHeld = mouseDown = mouseUp = false;
                touch = default; mousePosition = default; multiTouchEnabled = true;
                keysDown.Clear(); keysUp.Clear(); keysHeld.Clear();
            };
        }
    }

    // Orthographic only; looks along +z from its position; rotation is ignored.
    public class Camera : Behaviour
    {
        private static readonly List<Camera> all = new List<Camera>();
        [SerializeField] private bool m_Orthographic = true;
        [SerializeField] private float m_OrthographicSize = 5f;
        [SerializeField] private Color m_BackgroundColor = new Color(0.19f, 0.3f, 0.47f, 0f);

        public Camera() => all.Add(this);

        [ModuleInitializer]
        internal static void Init() => Engine.Resetting += all.Clear;

        /// <summary>
        /// This returns the first enabled camera on a live, active object, whatever its tag; Unity
        /// returns the first enabled camera tagged MainCamera.
        /// </summary>
        public static Camera main
        {
            get
            {
                all.RemoveAll(c => c == null);
                return all.Find(c => c.enabled && Physics2D.Live(c));
            }
        }

        public bool orthographic { get => m_Orthographic; set => m_Orthographic = value; }
        public float orthographicSize { get => m_OrthographicSize; set => m_OrthographicSize = value; }
        public Color backgroundColor { get => m_BackgroundColor; set => m_BackgroundColor = value; }
        public float aspect => Screen.height == 0 ? 1f : (float)Screen.width / Screen.height;
        public int pixelWidth => Screen.width;
        public int pixelHeight => Screen.height;

        public Vector3 ViewportToWorldPoint(Vector3 v)
        {
            Vector3 c = transform.position;
            float h = m_OrthographicSize;
            return new Vector3(c.x + (v.x - 0.5f) * 2f * h * aspect, c.y + (v.y - 0.5f) * 2f * h, c.z + v.z);
        }

        public Vector3 WorldToViewportPoint(Vector3 w)
        {
            Vector3 c = transform.position;
            float h = m_OrthographicSize;
            return new Vector3((w.x - c.x) / (2f * h * aspect) + 0.5f, (w.y - c.y) / (2f * h) + 0.5f, w.z - c.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 s) => ViewportToWorldPoint(new Vector3(s.x / Screen.width, s.y / Screen.height, s.z));

        public Vector3 WorldToScreenPoint(Vector3 w)
        {
            Vector3 v = WorldToViewportPoint(w);
            return new Vector3(v.x * Screen.width, v.y * Screen.height, v.z);
        }

        public Vector3 ScreenToViewportPoint(Vector3 s) => new Vector3(s.x / Screen.width, s.y / Screen.height, s.z);
        public Vector3 ViewportToScreenPoint(Vector3 v) => new Vector3(v.x * Screen.width, v.y * Screen.height, v.z);
    }
}
