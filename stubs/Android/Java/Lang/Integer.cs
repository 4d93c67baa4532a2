// Stand-in for java.lang.Integer.
namespace Java.Lang
{
    public sealed class Integer : Object
    {
        private readonly int _value;

        public Integer(int value)
        {
            _value = value;
        }

        public int IntValue()
        {
            return _value;
        }

        public override string ToString()
        {
            return _value.ToString(System.Globalization.CultureInfo.InvariantCulture);
        }

        public override bool Equals(object obj)
        {
            return obj is Integer other && other._value == _value;
        }

        public override int GetHashCode()
        {
            return _value;
        }
    }
}
