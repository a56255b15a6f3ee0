/*
 * A uint kept in player prefs under a key (stored as a long, so the full range fits).
 */
namespace CalsaLio.Utils.PlayerPrefs
{
    public class UIntPP
    {
        private readonly string key;

        public UIntPP(string key)
        {
            this.key = key;
        }

        public uint Value
        {
            get => (uint)HPlayerPrefs.GetLong(key);
            set => HPlayerPrefs.SetLong(key, value);
        }

        public static implicit operator uint(UIntPP pp) => pp.Value;
    }
}
