// Stand-in for Windows.ApplicationModel.Resources.ResourceLoader (Windows Runtime): reads the string
// tables (.resw) shipped beside the program. The app's table "Resources" is looked for as
// Strings/<language>/Resources.resw; a library's "Lib/Resources" as Lib/Strings/<language>/Resources.resw
// (else any Resources.resw under a Lib folder). The current UI language is preferred, then en-US,
// then any. "Name/Property" reads the entry "Name.Property"; a missing entry reads as "".
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace Windows.ApplicationModel.Resources
{
    public sealed class ResourceLoader
    {
        private static readonly ConcurrentDictionary<string, IReadOnlyDictionary<string, string>> Tables = new ConcurrentDictionary<string, IReadOnlyDictionary<string, string>>(StringComparer.OrdinalIgnoreCase);
        private readonly IReadOnlyDictionary<string, string> table;

        public ResourceLoader()
            : this("Resources")
        {
        }

        public ResourceLoader(string name)
        {
            this.table = Tables.GetOrAdd(string.IsNullOrEmpty(name) ? "Resources" : name, Load);
        }

        public static ResourceLoader GetForCurrentView()
        {
            return new ResourceLoader();
        }

        public static ResourceLoader GetForCurrentView(string name)
        {
            return new ResourceLoader(name);
        }

        public static ResourceLoader GetForViewIndependentUse(string name)
        {
            return new ResourceLoader(name);
        }

        public string GetString(string resource)
        {
            if (resource == null)
            {
                throw new ArgumentNullException("resource");
            }

            string value;
            return this.table.TryGetValue(resource.Replace('/', '.'), out value) ? value : string.Empty;
        }

        /// <summary>The entries "Uid.Property" of an x:Uid, as (property, value) pairs (for the XAML reader).</summary>
        internal IEnumerable<KeyValuePair<string, string>> EntriesFor(string uid)
        {
            string prefix = uid + ".";
            foreach (var pair in this.table)
            {
                if (pair.Key.StartsWith(prefix, StringComparison.Ordinal))
                {
                    yield return new KeyValuePair<string, string>(pair.Key.Substring(prefix.Length), pair.Value);
                }
            }
        }

        /// <summary>The .resw file a table name stands for, or null.</summary>
        internal static string FindFile(string name)
        {
            string baseDir = AppContext.BaseDirectory;
            int slash = name.LastIndexOf('/');
            string library = slash < 0 ? null : name.Substring(0, slash);
            string file = (slash < 0 ? name : name.Substring(slash + 1)) + ".resw";
            string root = library == null ? baseDir : Path.Combine(baseDir, library);
            var candidates = new List<string>();
            if (Directory.Exists(root))
            {
                candidates.AddRange(Directory.GetFiles(root, file, SearchOption.AllDirectories));
            }

            if (candidates.Count == 0 && library != null)
            {
                string segment = Path.DirectorySeparatorChar + library + Path.DirectorySeparatorChar;
                candidates.AddRange(Directory.GetFiles(baseDir, file, SearchOption.AllDirectories).Where(p => p.Contains(segment)));
            }

            if (library == null)
            {
                // The app's own table: only files that are not inside a library's folder (Strings/...).
                candidates = candidates.Where(p => IsAppTable(baseDir, p)).ToList();
            }

            string[] languages = { CultureInfo.CurrentUICulture.Name, "en-US", "en" };
            foreach (var language in languages.Where(l => !string.IsNullOrEmpty(l)))
            {
                string match = candidates.FirstOrDefault(p => string.Equals(Path.GetFileName(Path.GetDirectoryName(p)), language, StringComparison.OrdinalIgnoreCase));
                if (match != null)
                {
                    return match;
                }
            }

            return candidates.OrderBy(p => p.Length).FirstOrDefault();
        }

        private static bool IsAppTable(string baseDir, string path)
        {
            string relative = Path.GetRelativePath(baseDir, path);
            string first = relative.Split(Path.DirectorySeparatorChar)[0];
            return first == Path.GetFileName(path) || string.Equals(first, "Strings", StringComparison.OrdinalIgnoreCase);
        }

        private static IReadOnlyDictionary<string, string> Load(string name)
        {
            var result = new Dictionary<string, string>(StringComparer.Ordinal);
            string path = FindFile(name);
            if (path == null)
            {
                return result;
            }

            foreach (var data in XDocument.Load(path).Root.Elements("data"))
            {
                var nameAttribute = data.Attribute("name");
                var value = data.Element("value");
                if (nameAttribute != null && value != null)
                {
                    result[nameAttribute.Value] = value.Value;
                }
            }

            return result;
        }
    }
}
