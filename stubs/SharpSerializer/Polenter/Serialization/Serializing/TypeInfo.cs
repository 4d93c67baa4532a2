// Stand-in for Polenter.Serialization.Serializing.TypeInfo (SharpSerializer library).
namespace Polenter.Serialization.Serializing
{
    using System;
    using System.Collections;
    using System.Collections.Concurrent;
    using System.Collections.Generic;

    /// <summary>Cached facts about a type that decide how it is written: simple value, array, list, dictionary or object.</summary>
    public sealed class TypeInfo
    {
        private static readonly ConcurrentDictionary<Type, TypeInfo> Cache = new ConcurrentDictionary<Type, TypeInfo>();

        private TypeInfo(Type type)
        {
            Type = type;
            IsSimple = type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(decimal)
                || type == typeof(DateTime) || type == typeof(DateTimeOffset) || type == typeof(TimeSpan)
                || type == typeof(Guid) || type == typeof(Uri) || type == typeof(byte[]);
            IsArray = !IsSimple && type.IsArray && type.GetArrayRank() == 1;
            IsDictionary = !IsSimple && typeof(IDictionary).IsAssignableFrom(type);
            IsList = !IsSimple && !IsArray && !IsDictionary && typeof(IList).IsAssignableFrom(type);
            if (IsArray)
            {
                ElementType = type.GetElementType();
            }
            else if (!IsSimple && !IsDictionary)
            {
                foreach (var iface in type.GetInterfaces())
                {
                    if (iface.IsGenericType && iface.GetGenericTypeDefinition() == typeof(ICollection<>))
                    {
                        ElementType = iface.GetGenericArguments()[0];
                        IsCollection = !IsList;
                        break;
                    }
                }
            }
        }

        public Type Type { get; private set; }

        public bool IsSimple { get; private set; }

        public bool IsArray { get; private set; }

        public bool IsList { get; private set; }

        /// <summary>A generic ICollection&lt;T&gt; that is no IList (e.g. a HashSet); filled through its Add method.</summary>
        public bool IsCollection { get; private set; }

        public bool IsDictionary { get; private set; }

        public Type ElementType { get; private set; }

        public static TypeInfo GetTypeInfo(Type type)
        {
            if (type == null)
            {
                throw new ArgumentNullException("type");
            }

            return Cache.GetOrAdd(type, t => new TypeInfo(t));
        }
    }
}
