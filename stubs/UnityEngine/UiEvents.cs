// Stand-in for UnityEngine.EventSystems and UI Extensions (Unity UI): pointer handlers, event data, host-side event sending, VRInputModule.
using System;
using System.Runtime.CompilerServices;
using UnityEngine.EventSystems;

namespace UnityEngine.EventSystems
{
    public interface IEventSystemHandler { }
    public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
    public interface IPointerEnterHandler : IEventSystemHandler { void OnPointerEnter(PointerEventData eventData); }
    public interface IPointerExitHandler : IEventSystemHandler { void OnPointerExit(PointerEventData eventData); }
    public interface ISubmitHandler : IEventSystemHandler { void OnSubmit(BaseEventData eventData); }

    public abstract class UIBehaviour : MonoBehaviour
    {
        public virtual bool IsActive() => isActiveAndEnabled;
    }

    public class BaseEventData
    {
        /// <summary>
        /// The event system argument is dropped, so the data keeps no link to it, unlike Unity.
        /// </summary>
        public BaseEventData(EventSystem eventSystem) { }
        public bool used { get; private set; }
        public void Use() => used = true;
        /// <summary>
        /// This is a plain stored value here; in Unity it reads and sets the event system's current
        /// selection.
        /// </summary>
        public GameObject selectedObject { get; set; }
    }

    public class PointerEventData : BaseEventData
    {
        public enum InputButton { Left, Right, Middle }
        public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }
        public InputButton button { get; set; }
        public int pointerId { get; set; }
        public Vector2 position { get; set; }
        public Vector2 pressPosition { get; set; }
        public int clickCount { get; set; }
        public GameObject pointerPress { get; set; }
        public GameObject pointerEnter { get; set; }
    }

    public class EventSystem : UIBehaviour
    {
        public static EventSystem current { get; set; }

        private void OnEnable() => current = this;

        [ModuleInitializer]
        internal static void Init() => Engine.Resetting += () => current = null;

        // Host helpers: the event goes to the first object, from go up through its parents, that has an
        // enabled handler of that kind (as Unity's input module does); only active live objects get events.
        // Each returns the object that handled it, or null.
        public static GameObject SendPointerDown(GameObject go) => Exec<IPointerDownHandler>(go, Data(), h => h.OnPointerDown);
        public static GameObject SendPointerUp(GameObject go) => Exec<IPointerUpHandler>(go, Data(), h => h.OnPointerUp);
        public static GameObject SendPointerEnter(GameObject go) => Exec<IPointerEnterHandler>(go, Data(), h => h.OnPointerEnter);
        public static GameObject SendPointerExit(GameObject go) => Exec<IPointerExitHandler>(go, Data(), h => h.OnPointerExit);
        public static GameObject SendSubmit(GameObject go) => Exec<ISubmitHandler>(go, Data(), h => h.OnSubmit);

        // Pointer down, up, then click (a Button invokes onClick when interactable, a Toggle flips).
        public static GameObject SendClick(GameObject go)
        {
            PointerEventData d = Data();
            d.pointerPress = Exec<IPointerDownHandler>(go, d, h => h.OnPointerDown);
            Exec<IPointerUpHandler>(go, d, h => h.OnPointerUp);
            d.clickCount = 1;
            return Exec<IPointerClickHandler>(go, d, h => h.OnPointerClick);
        }

        private static PointerEventData Data()
        {
            Vector2 p = Input.touchCount > 0 ? Input.GetTouch(0).position : (Vector2)Input.mousePosition;
            return new PointerEventData(current) { position = p, pressPosition = p };
        }

        private static GameObject Exec<T>(GameObject go, PointerEventData d, Func<T, Action<PointerEventData>> call) where T : class
        {
            if (go == null || !Physics2D.Live(go.transform)) return null;
            for (Transform t = go.transform; t != null; t = t.parent)
            {
                bool any = false;
                foreach (T h in t.gameObject.GetComponents<T>())
                {
                    if (h is Behaviour b && !b.isActiveAndEnabled) continue;
                    any = true;
                    call(h)(d);
                }
                if (any) return t.gameObject;
            }
            return null;
        }
    }
}

namespace UnityEngine.UI.Extensions
{
    public class VRInputModule : UIBehaviour
    {
        public static Vector3 cursorPosition;
        // the object the cursor last entered (null after it exits)
        public static GameObject targetObject;

        [ModuleInitializer]
        internal static void Init() => Engine.Resetting += () => { cursorPosition = default; targetObject = null; };

        public static void PointerSubmit(GameObject obj) => EventSystem.SendSubmit(obj);

        public static void PointerEnter(GameObject obj)
        {
            targetObject = obj;
            EventSystem.SendPointerEnter(obj);
        }

        public static void PointerExit(GameObject obj)
        {
            if (ReferenceEquals(targetObject, obj)) targetObject = null;
            EventSystem.SendPointerExit(obj);
        }
    }

    public static class UIExtensionMethods
    {
        // the nearest Canvas on this object or its parents
        public static Canvas GetParentCanvas(this RectTransform rt)
        {
            for (Transform t = rt; t != null; t = t.parent)
            {
                Canvas c = t.GetComponent<Canvas>();
                if (c != null) return c;
            }
            return null;
        }
    }
}
