// Stand-in for the Anti-Cheat Toolkit's ObscuredString (CodeStage.AntiCheat.ObscuredTypes): holds the
// string it is given and converts to and from string.
namespace CodeStage.AntiCheat.ObscuredTypes
{
    public class ObscuredString
    {
        readonly string value;
        public ObscuredString(string value) { this.value = value ?? ""; }
        public static implicit operator ObscuredString(string value) { return new ObscuredString(value); }
        public static implicit operator string(ObscuredString value) { return value == null ? null : value.value; }
        public override string ToString() { return value; }
    }
}
