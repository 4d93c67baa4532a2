// Stand-in for Polenter.Serialization.Advanced.PropertyProvider (SharpSerializer library).
namespace Polenter.Serialization.Advanced
{
    using System;
    using System.Collections.Concurrent;
    using System.Collections.Generic;
    using System.Linq;
    using System.Reflection;
    using TypeInfo = Polenter.Serialization.Serializing.TypeInfo;

    /// <summary>
    /// Lists the properties of a type that are serialised: public instance properties with a public getter and
    /// setter and no index parameters. The lists are cached per type for the whole process.
    /// </summary>
    public sealed class PropertyProvider
    {
        private static readonly ConcurrentDictionary<Type, IList<PropertyInfo>> Cache = new ConcurrentDictionary<Type, IList<PropertyInfo>>();

        public IList<PropertyInfo> GetProperties(TypeInfo typeInfo)
        {
            if (typeInfo == null)
            {
                throw new ArgumentNullException("typeInfo");
            }

            return Cache.GetOrAdd(typeInfo.Type, Collect);
        }

        private static IList<PropertyInfo> Collect(Type type)
        {
            return type.GetProperties(BindingFlags.Public | BindingFlags.Instance)
                .Where(p => p.GetIndexParameters().Length == 0
                            && p.GetGetMethod() != null
                            && p.GetSetMethod() != null)
                .GroupBy(p => p.Name)
                .Select(g => g.OrderByDescending(p => Depth(p.DeclaringType)).First())
                .OrderBy(p => p.Name, StringComparer.Ordinal)
                .ToList()
                .AsReadOnly();
        }

        private static int Depth(Type type)
        {
            var depth = 0;
            for (var t = type; t != null; t = t.BaseType)
            {
                depth++;
            }

            return depth;
        }
    }
}
