// Stand-in support: finds CLR types named by XAML across the loaded assemblies (and those next to the program).
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using System.Reflection;

namespace StandIn.Xaml
{
    public static class XamlTypeIndex
    {
        private static readonly ConcurrentDictionary<string, Type> Cache = new ConcurrentDictionary<string, Type>();
        private static bool _loadedAll;
        private static readonly object Gate = new object();

        /// <summary>Finds "Namespace.Name" in any loaded assembly; loads the program's other assemblies on a miss.</summary>
        public static Type Find(string clrNamespace, string name, string assemblyHint = null)
        {
            string fullName = string.IsNullOrEmpty(clrNamespace) ? name : clrNamespace + "." + name;
            if (Cache.TryGetValue(fullName, out var cached)) return cached;
            var type = Search(fullName);
            if (type == null && !string.IsNullOrEmpty(assemblyHint))
            {
                try { type = Assembly.Load(new AssemblyName(assemblyHint)).GetType(fullName, false); } catch (Exception) { }
            }
            if (type == null)
            {
                LoadProgramAssemblies();
                type = Search(fullName);
            }
            if (type != null) Cache[fullName] = type;
            return type;
        }

        private static Type Search(string fullName)
        {
            foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                if (assembly.IsDynamic) continue;
                Type t;
                try { t = assembly.GetType(fullName, false); } catch (Exception) { continue; }
                if (t != null) return t;
            }
            return null;
        }

        /// <summary>Loads every assembly referenced by the loaded ones and every .dll next to the program, once.</summary>
        public static void LoadProgramAssemblies()
        {
            lock (Gate)
            {
                if (_loadedAll) return;
                _loadedAll = true;
                var known = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetName().Name).ToHashSet(StringComparer.OrdinalIgnoreCase);
                foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies().ToArray())
                {
                    if (assembly.IsDynamic) continue;
                    foreach (var reference in assembly.GetReferencedAssemblies())
                    {
                        if (known.Contains(reference.Name)) continue;
                        try { Assembly.Load(reference); known.Add(reference.Name); } catch (Exception) { }
                    }
                }
                string dir = AppContext.BaseDirectory;
                if (string.IsNullOrEmpty(dir) || !Directory.Exists(dir)) return;
                foreach (var file in Directory.GetFiles(dir, "*.dll"))
                {
                    string name = Path.GetFileNameWithoutExtension(file);
                    if (known.Contains(name)) continue;
                    try { Assembly.Load(new AssemblyName(name)); known.Add(name); } catch (Exception) { }
                }
            }
        }
    }
}
