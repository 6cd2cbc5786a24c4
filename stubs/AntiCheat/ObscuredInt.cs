// Stand-in for Anti-Cheat Toolkit's ObscuredInt: an int that converts to and from int both ways.
namespace CodeStage.AntiCheat.ObscuredTypes
{
    public struct ObscuredInt
    {
        private int _value;

        public static implicit operator ObscuredInt(int value)
        {
            ObscuredInt obscured;
            obscured._value = value;
            return obscured;
        }

        public static implicit operator int(ObscuredInt value)
        {
            return value._value;
        }

        public override string ToString()
        {
            return _value.ToString();
        }
    }
}
