// Stand-in for java.lang.String as bound by Xamarin.Android (Java.Lang.String, an ICharSequence).
namespace Java.Lang
{
    public sealed class String : Object, ICharSequence
    {
        private readonly string _value;

        public String(string value)
        {
            _value = value ?? string.Empty;
        }

        public bool IsEmpty
        {
            get { return _value.Length == 0; }
        }

        public int Length()
        {
            return _value.Length;
        }

        public char CharAt(int index)
        {
            return _value[index];
        }

        public override string ToString()
        {
            return _value;
        }

        public override bool Equals(object obj)
        {
            return obj != null && obj.ToString() == _value && (obj is String || obj is string);
        }

        public override int GetHashCode()
        {
            return _value.GetHashCode();
        }
    }
}
