// Stand-in for Silverlight's System.Windows.DependencyProperty (registry of properties with metadata).
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace System.Windows
{
    public class DependencyProperty
    {
        public static readonly object UnsetValue = new NamedObject("DependencyProperty.UnsetValue");

        private static readonly Dictionary<Type, Dictionary<string, DependencyProperty>> Registry = new Dictionary<Type, Dictionary<string, DependencyProperty>>();
        private readonly object _defaultValue;

        private DependencyProperty(string name, Type propertyType, Type ownerType, PropertyMetadata metadata, bool attached)
        {
            Name = name;
            PropertyType = propertyType ?? typeof(object);
            OwnerType = ownerType;
            Metadata = metadata;
            IsAttached = attached;
            if (metadata != null && metadata.HasDefault && metadata.DefaultValue != null)
            {
                _defaultValue = metadata.DefaultValue;
            }
            else if (PropertyType.IsValueType && Nullable.GetUnderlyingType(PropertyType) == null)
            {
                _defaultValue = Activator.CreateInstance(PropertyType);
            }
        }

        internal string Name { get; }

        internal Type PropertyType { get; }

        internal Type OwnerType { get; }

        internal PropertyMetadata Metadata { get; }

        internal bool IsAttached { get; }

        /// <summary>Value inherited down the element tree (DataContext).</summary>
        internal bool Inherits { get; set; }

        internal object DefaultValue => _defaultValue;

        public PropertyMetadata GetMetadata(Type forType) => Metadata;

        public static DependencyProperty Register(string name, Type propertyType, Type ownerType, PropertyMetadata typeMetadata)
        {
            return Add(new DependencyProperty(name, propertyType, ownerType, typeMetadata, false));
        }

        public static DependencyProperty RegisterAttached(string name, Type propertyType, Type ownerType, PropertyMetadata defaultMetadata)
        {
            return Add(new DependencyProperty(name, propertyType, ownerType, defaultMetadata, true));
        }

        private static DependencyProperty Add(DependencyProperty property)
        {
            lock (Registry)
            {
                if (property.OwnerType != null)
                {
                    if (!Registry.TryGetValue(property.OwnerType, out var byName))
                    {
                        Registry[property.OwnerType] = byName = new Dictionary<string, DependencyProperty>();
                    }
                    byName[property.Name] = property;
                }
            }
            return property;
        }

        /// <summary>Finds the property registered by a type or its bases under that name (running their static constructors first).</summary>
        internal static DependencyProperty Find(Type type, string name)
        {
            var key = (type, name);
            lock (FoundCache)
            {
                if (FoundCache.TryGetValue(key, out var cached)) return cached;
            }
            var result = FindUncached(type, name);
            lock (FoundCache) FoundCache[key] = result;
            return result;
        }

        private static readonly Dictionary<(Type, string), DependencyProperty> FoundCache = new Dictionary<(Type, string), DependencyProperty>();

        private static DependencyProperty FindUncached(Type type, string name)
        {
            for (var t = type; t != null && t != typeof(object); t = t.BaseType)
            {
                RuntimeHelpers.RunClassConstructor(t.TypeHandle);
                lock (Registry)
                {
                    if (Registry.TryGetValue(t, out var byName) && byName.TryGetValue(name, out var found)) return found;
                }
                var field = t.GetField(name + "Property", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.DeclaredOnly);
                if (field != null && field.GetValue(null) is DependencyProperty fromField) return fromField;
            }
            return null;
        }

        public override string ToString() => (OwnerType?.Name ?? "?") + "." + Name;

        private sealed class NamedObject
        {
            private readonly string _name;

            public NamedObject(string name)
            {
                _name = name;
            }

            public override string ToString() => _name;
        }
    }
}
