// Stand-in support: finds the files an app's resource URI names ("/Assembly;component/Path", "/Path", "ms-appx:///Path"): files
// shipped next to the build output (Content/Assembly/Path, Assembly/Path or Path, any letter case, as the hosts ignore case),
// embedded resources, extra search roots; each host gives its application's assembly and its own URI schemes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
namespace StandIn.Xaml.Core
{
    public sealed class ResourceFinder
    {
        private readonly Func<object> _currentApplication;
        private readonly Func<Uri, string> _hostFile;

        /// <param name="currentApplication">The running application (its assembly names "/Path" URIs).</param>
        /// <param name="hostFile">The file a host URI scheme names (ms-appdata), null for other URIs.</param>
        public ResourceFinder(Func<object> currentApplication, Func<Uri, string> hostFile = null)
        {
            _currentApplication = currentApplication;
            _hostFile = hostFile;
        }

        /// <summary>Extra folders searched (as Folder/Assembly/Path and Folder/Path), e.g. a part's src folder.</summary>
        public List<string> SearchRoots { get; } = new List<string>();

        /// <summary>The folder of the build output that holds shipped files as Content/&lt;Assembly&gt;/&lt;Path&gt;.</summary>
        public const string ContentFolder = "Content";

        public bool Exists(Uri uri) => Find(uri, out _, out _, out _);

        public Stream Open(Uri uri)
        {
            if (!Find(uri, out string file, out Assembly assembly, out string resource)) return null;
            if (file != null) return File.OpenRead(file);
            return assembly.GetManifestResourceStream(resource);
        }

        public string ReadText(Uri uri)
        {
            using (var stream = Open(uri))
            {
                if (stream == null) return null;
                using (var reader = new StreamReader(stream)) return reader.ReadToEnd();
            }
        }

        public string ContentTypeOf(Uri uri)
        {
            switch (Path.GetExtension(Split(uri).path).ToLowerInvariant())
            {
                case ".xaml": return "application/xaml+xml";
                case ".png": return "image/png";
                case ".jpg":
                case ".jpeg": return "image/jpeg";
                case ".xml": return "text/xml";
                case ".json": return "application/json";
                case ".txt": return "text/plain";
                default: return "application/octet-stream";
            }
        }

        /// <summary>Splits a resource URI into its assembly name (the application's when not given) and path.</summary>
        public (string assembly, string path) Split(Uri uri)
        {
            string text = uri.IsAbsoluteUri ? uri.AbsolutePath : uri.OriginalString;
            if (uri.IsAbsoluteUri && uri.Scheme == "file") text = uri.LocalPath;
            int query = text.IndexOfAny(new[] { '?', '#' });
            if (query >= 0) text = text.Substring(0, query);
            text = Uri.UnescapeDataString(text).Replace('\\', '/');
            const string marker = ";component/";
            int component = text.IndexOf(marker, StringComparison.OrdinalIgnoreCase);
            if (component >= 0)
            {
                return (text.Substring(0, component).TrimStart('/'), text.Substring(component + marker.Length).TrimStart('/'));
            }
            return (ApplicationAssemblyName, text.TrimStart('/'));
        }

        private string ApplicationAssemblyName =>
            (_currentApplication()?.GetType().Assembly ?? Assembly.GetEntryAssembly())?.GetName().Name ?? "";

        private bool Find(Uri uri, out string file, out Assembly assembly, out string resource)
        {
            file = null;
            assembly = null;
            resource = null;
            if (uri == null) return false;
            if (uri.IsAbsoluteUri && uri.Scheme == "file" && File.Exists(uri.LocalPath))
            {
                file = uri.LocalPath;
                return true;
            }
            var hostFile = _hostFile?.Invoke(uri);
            if (hostFile != null)
            {
                file = hostFile;
                return File.Exists(file);
            }
            var (assemblyName, path) = Split(uri);
            if (path.Length == 0) return false;
            string baseDir = AppContext.BaseDirectory;
            file = ResolveCaseInsensitive(baseDir, ContentFolder + "/" + assemblyName + "/" + path)
                ?? ResolveCaseInsensitive(baseDir, assemblyName + "/" + path);
            if (file != null) return true;
            foreach (var candidate in CandidateAssemblies(assemblyName))
            {
                string normalized = path.Replace('/', '.');
                foreach (var name in candidate.GetManifestResourceNames())
                {
                    if (string.Equals(name, path, StringComparison.OrdinalIgnoreCase)
                        || string.Equals(name, normalized, StringComparison.OrdinalIgnoreCase)
                        || name.EndsWith("." + normalized, StringComparison.OrdinalIgnoreCase))
                    {
                        assembly = candidate;
                        resource = name;
                        return true;
                    }
                }
            }
            file = ResolveCaseInsensitive(baseDir, path);
            if (file != null) return true;
            foreach (var root in SearchRoots)
            {
                file = ResolveCaseInsensitive(root, assemblyName + "/" + path) ?? ResolveCaseInsensitive(root, path);
                if (file != null) return true;
            }
            return false;
        }

        private static IEnumerable<Assembly> CandidateAssemblies(string name)
        {
            var loaded = AppDomain.CurrentDomain.GetAssemblies().Where(a => !a.IsDynamic && string.Equals(a.GetName().Name, name, StringComparison.OrdinalIgnoreCase)).ToList();
            if (loaded.Count == 0)
            {
                try { loaded.Add(Assembly.Load(new AssemblyName(name))); } catch (Exception) { }
            }
            return loaded;
        }

        /// <summary>Finds root/relative ignoring letter case in each segment; null when absent.</summary>
        public static string ResolveCaseInsensitive(string root, string relative)
        {
            if (string.IsNullOrEmpty(root) || !Directory.Exists(root)) return null;
            string exact = Path.Combine(root, relative);
            if (File.Exists(exact)) return exact;
            string current = root;
            var segments = relative.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
            for (int i = 0; i < segments.Length; i++)
            {
                bool last = i == segments.Length - 1;
                string next = null;
                try
                {
                    var entries = last ? Directory.GetFiles(current) : Directory.GetDirectories(current);
                    next = entries.FirstOrDefault(e => string.Equals(Path.GetFileName(e), segments[i], StringComparison.OrdinalIgnoreCase));
                }
                catch (IOException)
                {
                }
                if (next == null) return null;
                current = next;
            }
            return current;
        }
    }
}
