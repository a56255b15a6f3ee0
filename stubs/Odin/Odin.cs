// Stand-in for Sirenix.OdinInspector (Odin Inspector): SerializedMonoBehaviour and editor attributes (no behaviour).
using System;

namespace Sirenix.OdinInspector
{
    /// <summary>
    /// Unlike Odin's, adds no serialization beyond Unity's own rules here.
    /// </summary>
    public class SerializedMonoBehaviour : UnityEngine.MonoBehaviour { }
    public enum ButtonSizes { Small, Medium, Large, Gigantic }
    [AttributeUsage(AttributeTargets.Method)]
    public class ButtonAttribute : Attribute
    {
        public ButtonAttribute() { }
        public ButtonAttribute(ButtonSizes size) { }
    }
    public class TableListAttribute : Attribute { }
    public class TableColumnWidthAttribute : Attribute
    {
        public TableColumnWidthAttribute(int width) { }
    }
}
