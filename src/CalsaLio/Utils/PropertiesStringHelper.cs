/*
 * Base for statistics models: ToString lists every readable property as "Name: value", one a line.
 */
using System.Linq;
using System.Reflection;

namespace CalsaLio.Utils
{
    public abstract class PropertiesStringHelper
    {
        public override string ToString()
        {
            var properties = GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance).Where(p => p.CanRead);
            return string.Join("\n", properties.Select(p => $"{p.Name}: {p.GetValue(this)}"));
        }
    }
}
