/*
 * A bool kept in player prefs under a key; reads give the default until a value is set.
 */
namespace CalsaLio.Utils.PlayerPrefs
{
    public class BoolPP
    {
        private readonly string key;
        private readonly bool defaultValue;

        public BoolPP(string key, bool defaultValue)
        {
            this.key = key;
            this.defaultValue = defaultValue;
        }

        public bool Value
        {
            get => HPlayerPrefs.GetBool(key, defaultValue);
            set => HPlayerPrefs.SetBool(key, value);
        }

        public static implicit operator bool(BoolPP pp) => pp.Value;
    }
}
