// Stand-in support: what both hosts' DependencyProperty share: name, type, owner, default value, the registry by owner type and the
// look-up by name (running the owner's static constructor first).
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace StandIn.Xaml.Core
{
    public abstract class PropertyCore
    {
        public static readonly object UnsetValue = new NamedObject("DependencyProperty.UnsetValue");

        private static readonly Dictionary<Type, Dictionary<string, PropertyCore>> Registry = new Dictionary<Type, Dictionary<string, PropertyCore>>();
        private static readonly Dictionary<(Type, string), PropertyCore> FoundCache = new Dictionary<(Type, string), PropertyCore>();
        private readonly object _defaultValue;

        protected PropertyCore(string name, Type propertyType, Type ownerType, bool hasDefault, object defaultValue, bool attached)
        {
            Name = name;
            PropertyType = propertyType ?? typeof(object);
            OwnerType = ownerType;
            IsAttached = attached;
            if (hasDefault && defaultValue != null)
            {
                _defaultValue = defaultValue;
            }
            else if (PropertyType.IsValueType && Nullable.GetUnderlyingType(PropertyType) == null)
            {
                _defaultValue = Activator.CreateInstance(PropertyType);
            }
        }

        internal string Name { get; }

        internal Type PropertyType { get; }

        internal Type OwnerType { get; }

        internal bool IsAttached { get; }

        /// <summary>Value inherited down the element tree (DataContext).</summary>
        internal bool Inherits { get; set; }

        internal object DefaultValue => _defaultValue;

        /// <summary>Runs the property's changed callback (the host's metadata and event args).</summary>
        internal abstract void RaiseChangedCallback(ObjectCore owner, object oldValue, object newValue);

        protected static T Add<T>(T property) where T : PropertyCore
        {
            lock (Registry)
            {
                if (property.OwnerType != null)
                {
                    if (!Registry.TryGetValue(property.OwnerType, out var byName))
                    {
                        Registry[property.OwnerType] = byName = new Dictionary<string, PropertyCore>();
                    }
                    byName[property.Name] = property;
                }
            }
            return property;
        }

        /// <summary>Finds the property registered by a type or its bases under that name (running their static constructors first).</summary>
        internal static PropertyCore FindCore(Type type, string name)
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

        private static PropertyCore FindUncached(Type type, string name)
        {
            for (var t = type; t != null && t != typeof(object); t = t.BaseType)
            {
                RuntimeHelpers.RunClassConstructor(t.TypeHandle);
                lock (Registry)
                {
                    if (Registry.TryGetValue(t, out var byName) && byName.TryGetValue(name, out var found)) return found;
                }
                var field = t.GetField(name + "Property", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.DeclaredOnly);
                if (field != null && field.GetValue(null) is PropertyCore fromField) return fromField;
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
