// Stand-in for java.lang.Class: wraps the CLR type of a bound or app class (ForName maps a few framework names).
using System;
using System.Collections.Generic;

namespace Java.Lang
{
    public sealed class Class : Object
    {
        private static readonly Dictionary<System.Type, Class> Cache = new Dictionary<System.Type, Class>();

        private Class(System.Type type, string name)
        {
            Type = type;
            Name = name;
        }

        public System.Type Type { get; private set; }

        public string Name { get; private set; }

        public string SimpleName
        {
            get { return Type != null ? Type.Name : Name.Substring(Name.LastIndexOf('.') + 1); }
        }

        public string CanonicalName
        {
            get { return Name; }
        }

        public static Class FromType(System.Type type)
        {
            lock (Cache)
            {
                if (!Cache.TryGetValue(type, out var cls))
                {
                    cls = new Class(type, StandIn.Android.Manifest.JavaNameOf(type));
                    Cache[type] = cls;
                }
                return cls;
            }
        }

        public static Class ForName(string className)
        {
            var type = StandIn.Android.Manifest.FindTypeByJavaName(className);
            if (type == null) throw new ClassNotFoundException(className);
            return FromType(type);
        }

        public Reflect.Field GetField(string name)
        {
            return new Reflect.Field(this, name);
        }

        public Reflect.Field GetDeclaredField(string name)
        {
            return new Reflect.Field(this, name);
        }

        public override string ToString()
        {
            return "class " + Name;
        }
    }
}
