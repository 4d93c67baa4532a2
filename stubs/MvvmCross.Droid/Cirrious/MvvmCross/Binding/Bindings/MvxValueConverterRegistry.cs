// Stand-in for MvvmCross's value converter registry: converters by name (the class name without its "ValueConverter"
// or "Converter" suffix), found in the assemblies the set-up gives and registered by hand.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Cirrious.CrossCore.Converters;

namespace Cirrious.MvvmCross.Binding.Bindings
{
    public static class MvxValueConverterRegistry
    {
        private static readonly Dictionary<string, IMvxValueConverter> Converters = new Dictionary<string, IMvxValueConverter>(StringComparer.Ordinal);

        public static void AddOrOverwrite(string name, IMvxValueConverter converter)
        {
            lock (Converters)
            {
                Converters[name] = converter;
            }
        }

        public static void AddFrom(Assembly assembly)
        {
            Type[] types;
            try
            {
                types = assembly.GetTypes();
            }
            catch (ReflectionTypeLoadException ex)
            {
                types = ex.Types.Where(t => t != null).ToArray();
            }
            foreach (var type in types)
            {
                if (type.IsAbstract || type.IsGenericTypeDefinition || !typeof(IMvxValueConverter).IsAssignableFrom(type)) continue;
                if (type.GetConstructor(Type.EmptyTypes) == null) continue;
                var name = type.Name;
                if (name.EndsWith("ValueConverter", StringComparison.Ordinal)) name = name.Substring(0, name.Length - "ValueConverter".Length);
                else if (name.EndsWith("Converter", StringComparison.Ordinal)) name = name.Substring(0, name.Length - "Converter".Length);
                lock (Converters)
                {
                    if (!Converters.ContainsKey(name)) Converters[name] = (IMvxValueConverter)Activator.CreateInstance(type);
                }
            }
        }

        public static IMvxValueConverter Find(string name)
        {
            lock (Converters)
            {
                return name != null && Converters.TryGetValue(name, out var converter) ? converter : null;
            }
        }
    }
}
