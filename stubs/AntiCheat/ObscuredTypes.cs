// Stand-in for CodeStage's Anti-Cheat Toolkit (not its code): the obscured types hold their value
// as it is and convert to and from the plain type.
namespace CodeStage.AntiCheat.ObscuredTypes
{
    public struct ObscuredInt
    {
        readonly int mValue;

        ObscuredInt(int value) { mValue = value; }

        public static implicit operator ObscuredInt(int value) { return new ObscuredInt(value); }
        public static implicit operator int(ObscuredInt value) { return value.mValue; }
        public static ObscuredInt operator ++(ObscuredInt value) { return value.mValue + 1; }
        public static ObscuredInt operator --(ObscuredInt value) { return value.mValue - 1; }

        public override string ToString() { return mValue.ToString(); }
        public string ToString(string format) { return mValue.ToString(format); }
    }

    public struct ObscuredFloat
    {
        readonly float mValue;

        ObscuredFloat(float value) { mValue = value; }

        public static implicit operator ObscuredFloat(float value) { return new ObscuredFloat(value); }
        public static implicit operator float(ObscuredFloat value) { return value.mValue; }

        public override string ToString() { return mValue.ToString(); }
        public string ToString(string format) { return mValue.ToString(format); }
    }
}
