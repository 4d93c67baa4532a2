// Stand-in support: makes the page a navigation URI names: the x:Class of the .xaml at that path, else a page class named like the file.
using System;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using StandIn.Xaml;

namespace StandIn.WindowsPhone
{
    public static class PageLocator
    {
        public static Type FindPageType(Uri uri)
        {
            var (assemblyName, path) = ResourceLocator.Split(uri);
            string text = ResourceLocator.ReadText(uri);
            if (text != null)
            {
                string className = XamlObjectReader.ReadClassName(text);
                if (className != null)
                {
                    int dot = className.LastIndexOf('.');
                    var type = XamlTypeIndex.Find(dot < 0 ? "" : className.Substring(0, dot), className.Substring(dot + 1));
                    if (type != null) return type;
                    throw new InvalidOperationException("Page class " + className + " of " + uri + " was not found.");
                }
            }
            // No .xaml shipped: a Page subclass named like the file, preferring one whose namespace ends with the folders.
            string fileName = System.IO.Path.GetFileNameWithoutExtension(path);
            var folders = System.IO.Path.GetDirectoryName(path)?.Replace('\\', '/').Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries) ?? new string[0];
            string suffix = string.Join(".", folders);
            XamlTypeIndex.LoadProgramAssemblies();
            var candidates = AppDomain.CurrentDomain.GetAssemblies()
                .Where(a => !a.IsDynamic)
                .SelectMany(a =>
                {
                    try { return a.GetTypes(); } catch (ReflectionTypeLoadException ex) { return ex.Types.Where(t => t != null).ToArray(); }
                })
                .Where(t => t.Name == fileName && typeof(Page).IsAssignableFrom(t) && !t.IsAbstract)
                .OrderByDescending(t => suffix.Length > 0 && (t.Namespace ?? "").EndsWith(suffix, StringComparison.OrdinalIgnoreCase))
                .ThenByDescending(t => t.Assembly.GetName().Name == assemblyName)
                .ToList();
            if (candidates.Count == 0) throw new InvalidOperationException("No page for " + uri + " (no .xaml found and no page class named " + fileName + ").");
            return candidates[0];
        }

        public static object CreatePage(Uri uri)
        {
            var type = FindPageType(uri);
            return Activator.CreateInstance(type, nonPublic: true);
        }
    }
}
