// Stand-in for the Anti-Cheat Toolkit's obscured types: plain int/float values, no obfuscation.

namespace CodeStage.AntiCheat.ObscuredTypes
{
    public struct ObscuredInt
    {
        private int m_value;

        public static implicit operator ObscuredInt(int value)
        {
            return new ObscuredInt { m_value = value };
        }

        public static implicit operator int(ObscuredInt value)
        {
            return value.m_value;
        }

        public static ObscuredInt operator ++(ObscuredInt value)
        {
            return value.m_value + 1;
        }

        public override string ToString()
        {
            return m_value.ToString();
        }
    }

    public struct ObscuredFloat
    {
        private float m_value;

        public static implicit operator ObscuredFloat(float value)
        {
            return new ObscuredFloat { m_value = value };
        }

        public static implicit operator float(ObscuredFloat value)
        {
            return value.m_value;
        }
    }
}
