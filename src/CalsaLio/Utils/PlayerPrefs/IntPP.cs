/*
 * An int kept in player prefs under a key; reads give the default until a value is set.
 */
namespace CalsaLio.Utils.PlayerPrefs
{
    public class IntPP
    {
        private readonly string key;
        private readonly int defaultValue;

        public IntPP(string key, int defaultValue = 0)
        {
            this.key = key;
            this.defaultValue = defaultValue;
        }

        public int Value
        {
            get => HPlayerPrefs.HasKey(key) ? HPlayerPrefs.GetInt(key) : defaultValue;
            set => HPlayerPrefs.SetInt(key, value);
        }

        public static implicit operator int(IntPP pp) => pp.Value;
    }
}
