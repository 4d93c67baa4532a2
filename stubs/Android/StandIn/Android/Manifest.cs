// Stand-in support: the app's manifest as Android merges it — AndroidManifest.xml (package, version, application) plus
// the component attributes ([Activity], [Service], [BroadcastReceiver], [IntentFilter], [ContentProvider]) on the app's
// classes. Resolves intents to components and Java class names to CLR types.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Android.App;
using Android.Content;

namespace StandIn.Android
{
    public static class Manifest
    {
        private static readonly List<Assembly> AppAssemblies = new List<Assembly>();
        private static readonly Dictionary<string, Type> ByJavaName = new Dictionary<string, Type>(StringComparer.Ordinal);
        private static readonly Dictionary<Type, string> JavaNames = new Dictionary<Type, string>();

        public static string PackageName { get; private set; } = "com.standin.app";

        public static string VersionName { get; private set; } = "1.0";

        public static int VersionCode { get; private set; } = 1;

        public static string ApplicationLabel { get; private set; } = "App";

        public static XDocument Document { get; private set; }

        public static IReadOnlyList<Assembly> Assemblies
        {
            get { return AppAssemblies; }
        }

        public static void Load(string manifestPath, params Assembly[] appAssemblies)
        {
            AppAssemblies.Clear();
            ByJavaName.Clear();
            AppAssemblies.AddRange(appAssemblies.Where(a => a != null).Distinct());
            if (manifestPath != null && File.Exists(manifestPath))
            {
                Document = XDocument.Load(manifestPath);
                XNamespace android = "http://schemas.android.com/apk/res/android";
                var root = Document.Root;
                PackageName = (string)root.Attribute("package") ?? PackageName;
                VersionName = (string)root.Attribute(android + "versionName") ?? VersionName;
                int.TryParse((string)root.Attribute(android + "versionCode"), out var code);
                if (code > 0) VersionCode = code;
                var application = root.Element("application");
                var label = (string)application?.Attribute(android + "label");
                if (label != null) ApplicationLabel = label.StartsWith("@string/", StringComparison.Ordinal) ? (AndroidHost.Resources?.GetStringByName(label.Substring(8)) ?? label) : label;
            }
        }

        public static IEnumerable<Type> ComponentTypes
        {
            get
            {
                foreach (var assembly in AppAssemblies)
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
                        if (type.IsAbstract) continue;
                        if (type.GetCustomAttribute<ActivityAttribute>(false) != null
                            || type.GetCustomAttribute<ServiceAttribute>(false) != null
                            || type.GetCustomAttribute<BroadcastReceiverAttribute>(false) != null
                            || type.GetCustomAttribute<ContentProviderAttribute>(false) != null)
                        {
                            yield return type;
                        }
                    }
                }
            }
        }

        public static Type MainLauncher
        {
            get { return ComponentTypes.FirstOrDefault(t => t.GetCustomAttribute<ActivityAttribute>(false)?.MainLauncher == true); }
        }

        public static string JavaNameOf(Type type)
        {
            lock (JavaNames)
            {
                if (JavaNames.TryGetValue(type, out var known)) return known;
            }
            string name = type.GetCustomAttribute<ActivityAttribute>(false)?.Name
                ?? type.GetCustomAttribute<ServiceAttribute>(false)?.Name
                ?? type.GetCustomAttribute<BroadcastReceiverAttribute>(false)?.Name;
            if (name == null)
            {
                var register = type.GetCustomAttribute<global::Android.Runtime.RegisterAttribute>(false);
                if (register != null && register.Name.Contains("/")) name = register.Name.Replace('/', '.');
            }
            if (name == null)
            {
                name = (type.Namespace ?? string.Empty).ToLowerInvariant() + "." + type.Name.Replace('+', '_');
                if (type.DeclaringType != null) name = JavaNameOf(type.DeclaringType) + "_" + type.Name;
            }
            lock (JavaNames)
            {
                JavaNames[type] = name;
                ByJavaName[name] = type;
            }
            return name;
        }

        public static Type FindTypeByJavaName(string javaName)
        {
            if (string.IsNullOrEmpty(javaName)) return null;
            lock (JavaNames)
            {
                if (ByJavaName.TryGetValue(javaName, out var known)) return known;
            }
            foreach (var type in ComponentTypes)
            {
                if (JavaNameOf(type) == javaName) return type;
            }
            foreach (var assembly in AppAssemblies.Concat(new[] { typeof(Manifest).Assembly }))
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
                    if (string.Equals(type.FullName, javaName, StringComparison.OrdinalIgnoreCase) || JavaNameOf(type) == javaName) return type;
                }
            }
            return null;
        }

        /// <summary>The component class an explicit intent names, or the one whose intent filters match an implicit intent.</summary>
        public static Type Resolve<TAttribute>(Intent intent) where TAttribute : Attribute
        {
            if (intent.Component != null)
            {
                var type = FindTypeByJavaName(intent.Component.ClassName);
                return type != null && type.GetCustomAttribute<TAttribute>(false) != null ? type : type;
            }
            if (intent.Package != null && intent.Package != PackageName) return null;
            return ComponentTypes.Where(t => t.GetCustomAttribute<TAttribute>(false) != null).FirstOrDefault(t => Matches(t, intent));
        }

        public static IEnumerable<Type> ResolveAll<TAttribute>(Intent intent) where TAttribute : Attribute
        {
            if (intent.Component != null)
            {
                var type = FindTypeByJavaName(intent.Component.ClassName);
                if (type != null) yield return type;
                yield break;
            }
            foreach (var type in ComponentTypes.Where(t => t.GetCustomAttribute<TAttribute>(false) != null))
            {
                if (Matches(type, intent)) yield return type;
            }
        }

        public static bool Matches(Type component, Intent intent)
        {
            foreach (var filter in component.GetCustomAttributes<IntentFilterAttribute>(false))
            {
                // An intent without an action passes a filter that lists at least one action (Android's rule).
                if (filter.Actions == null || (intent.Action == null ? filter.Actions.Length == 0 : !filter.Actions.Contains(intent.Action))) continue;
                if (intent.Categories.Any(c => filter.Categories == null || !filter.Categories.Contains(c))) continue;
                if (intent.Data != null)
                {
                    var schemes = filter.DataSchemes ?? (filter.DataScheme != null ? new[] { filter.DataScheme } : null);
                    if (schemes == null || !schemes.Contains(intent.Data.Scheme)) continue;
                    var hosts = filter.DataHosts ?? (filter.DataHost != null ? new[] { filter.DataHost } : null);
                    if (hosts != null && !hosts.Contains(intent.Data.Host)) continue;
                    if (filter.DataPathPrefix != null && !(intent.Data.Path ?? string.Empty).StartsWith(filter.DataPathPrefix, StringComparison.Ordinal)) continue;
                }
                else if (filter.DataScheme != null || filter.DataSchemes != null)
                {
                    continue;
                }
                return true;
            }
            return false;
        }

        public static string ProcessOf(Type component)
        {
            string process = component.GetCustomAttribute<ServiceAttribute>(false)?.Process
                ?? component.GetCustomAttribute<BroadcastReceiverAttribute>(false)?.Process
                ?? component.GetCustomAttribute<ActivityAttribute>(false)?.Process;
            return string.IsNullOrEmpty(process) ? PackageName : (process.StartsWith(":", StringComparison.Ordinal) ? PackageName + process : process);
        }
    }
}
