// Stand-in for java.lang.reflect.Field: only static fields of framework classes the app overrides (e.g. the default
// typefaces) are kept, in a table of this stand-in.
using System.Collections.Generic;

namespace Java.Lang.Reflect
{
    public sealed class Field : Object
    {
        private static readonly Dictionary<string, object> StaticValues = new Dictionary<string, object>();
        private readonly Class _owner;

        internal Field(Class owner, string name)
        {
            _owner = owner;
            Name = name;
        }

        public string Name { get; private set; }

        public bool Accessible { get; set; }

        public void Set(Object target, Object value)
        {
            if (!Accessible) throw new IllegalStateException("field " + Name + " is not accessible");
            lock (StaticValues)
            {
                StaticValues[_owner.Name + "." + Name] = value;
            }
        }

        public Object Get(Object target)
        {
            lock (StaticValues)
            {
                StaticValues.TryGetValue(_owner.Name + "." + Name, out var value);
                return value as Object;
            }
        }
    }
}
