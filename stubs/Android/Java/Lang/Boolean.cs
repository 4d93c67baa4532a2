// Stand-in for java.lang.Boolean.
namespace Java.Lang
{
    public sealed class Boolean : Object
    {
        private readonly bool _value;

        public Boolean(bool value)
        {
            _value = value;
        }

        public bool BooleanValue()
        {
            return _value;
        }

        public override string ToString()
        {
            return _value ? "true" : "false";
        }

        public override bool Equals(object obj)
        {
            return obj is Boolean other && other._value == _value;
        }

        public override int GetHashCode()
        {
            return _value ? 1 : 0;
        }
    }
}
