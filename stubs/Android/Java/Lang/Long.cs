// Stand-in for java.lang.Long.
namespace Java.Lang
{
    public sealed class Long : Object
    {
        private readonly long _value;

        public Long(long value)
        {
            _value = value;
        }

        public long LongValue()
        {
            return _value;
        }

        public override string ToString()
        {
            return _value.ToString(System.Globalization.CultureInfo.InvariantCulture);
        }

        public override bool Equals(object obj)
        {
            return obj is Long other && other._value == _value;
        }

        public override int GetHashCode()
        {
            return _value.GetHashCode();
        }
    }
}
