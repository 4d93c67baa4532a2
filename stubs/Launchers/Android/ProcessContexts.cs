// The app's processes: the main one runs in the default load context; each other process named by a component's
// Process= attribute gets an AssemblyLoadContext of its own holding fresh copies of the app's assemblies (its own
// statics: its own IoC container, settings and player), as on a phone. The stand-in host and shared libraries
// (Stubs.Android, StandIn.Xaml, Newtonsoft.Json, SQLite's native provider) stay in the default context, so binder
// calls and parcels cross between processes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.Loader;

namespace StandIn.AndroidLauncher
{
    public sealed class ProcessContexts
    {
        private static readonly string[] SharedPrefixes =
        {
            "System.", "Microsoft.", "netstandard", "mscorlib", "Stubs.Android", "StandIn.Xaml", "Newtonsoft.Json",
            "SQLitePCLRaw", "MusicService", "Android.Launcher"
        };

        private readonly Dictionary<string, ProcessLoadContext> _contexts = new Dictionary<string, ProcessLoadContext>();
        private readonly string _directory;

        public ProcessContexts(string directory)
        {
            _directory = directory;
        }

        /// <summary>The given component type as the named process has it.</summary>
        public Type TypeInProcess(string process, Type type)
        {
            ProcessLoadContext context;
            lock (_contexts)
            {
                if (!_contexts.TryGetValue(process, out context))
                {
                    context = new ProcessLoadContext(process, _directory);
                    _contexts[process] = context;
                }
            }

            var assembly = context.LoadFromAssemblyName(type.Assembly.GetName());
            return assembly.GetType(type.FullName, true);
        }

        public IEnumerable<string> Processes
        {
            get { return _contexts.Keys; }
        }

        private static bool IsShared(string name)
        {
            foreach (var prefix in SharedPrefixes)
            {
                if (name.StartsWith(prefix, StringComparison.OrdinalIgnoreCase)) return true;
            }
            return false;
        }

        private sealed class ProcessLoadContext : AssemblyLoadContext
        {
            private readonly string _directory;

            public ProcessLoadContext(string process, string directory)
                : base("process " + process)
            {
                _directory = directory;
            }

            protected override Assembly Load(AssemblyName assemblyName)
            {
                if (IsShared(assemblyName.Name)) return null;
                var path = Path.Combine(_directory, assemblyName.Name + ".dll");
                return File.Exists(path) ? LoadFromAssemblyPath(path) : null;
            }
        }
    }
}
