// Stand-in helper for the Windows Runtime storage classes: maps names and app URIs to paths on this machine.
using System;
using System.IO;

namespace Windows.Storage
{
    internal static class StoragePaths
    {
        /// <summary>HRESULT the Windows Runtime gives when a file or folder already exists.</summary>
        public const int AlreadyExists = unchecked((int)0x800700B7);

        /// <summary>Turns a Windows-style relative name ("a\b.txt") into this machine's form.</summary>
        public static string Relative(string name)
        {
            if (string.IsNullOrEmpty(name))
            {
                throw new ArgumentException("The name is empty.", "name");
            }

            string relative = name.Replace('\\', Path.DirectorySeparatorChar).Replace('/', Path.DirectorySeparatorChar);
            if (Path.IsPathRooted(relative) || relative.Contains(".." + Path.DirectorySeparatorChar) || relative == "..")
            {
                throw new ArgumentException("The name must be a path relative to the folder: " + name, "name");
            }

            return relative.TrimEnd(Path.DirectorySeparatorChar);
        }

        /// <summary>Turns a Windows-style absolute path into this machine's form.</summary>
        public static string Absolute(string path)
        {
            if (string.IsNullOrEmpty(path))
            {
                throw new ArgumentException("The path is empty.", "path");
            }

            if (Path.DirectorySeparatorChar != '\\')
            {
                path = path.Replace('\\', Path.DirectorySeparatorChar);
            }

            return Path.GetFullPath(path);
        }

        /// <summary>Maps ms-appx:/// (the app's install folder) and ms-appdata:/// (its data folders).</summary>
        public static string FromAppUri(Uri uri)
        {
            if (uri == null)
            {
                throw new ArgumentNullException("uri");
            }

            string path = Uri.UnescapeDataString(uri.AbsolutePath).TrimStart('/');
            switch (uri.Scheme.ToLowerInvariant())
            {
                case "ms-appx":
                    return Path.Combine(AppContext.BaseDirectory, Relative(path));
                case "ms-appdata":
                    int slash = path.IndexOf('/');
                    string area = slash < 0 ? path : path.Substring(0, slash);
                    string rest = slash < 0 ? string.Empty : path.Substring(slash + 1);
                    StorageFolder folder;
                    switch (area.ToLowerInvariant())
                    {
                        case "local":
                            folder = ApplicationData.Current.LocalFolder;
                            break;
                        case "roaming":
                            folder = ApplicationData.Current.RoamingFolder;
                            break;
                        case "temp":
                            folder = ApplicationData.Current.TemporaryFolder;
                            break;
                        default:
                            throw new ArgumentException("Unknown application data area in " + uri, "uri");
                    }

                    return rest.Length == 0 ? folder.Path : Path.Combine(folder.Path, Relative(rest));
                default:
                    throw new ArgumentException("Only ms-appx and ms-appdata URIs name app files: " + uri, "uri");
            }
        }

        /// <summary>"name (2).ext", "name (3).ext", ... : the first that is free in the folder.</summary>
        public static string UniqueName(string folder, string name)
        {
            string stem = Path.GetFileNameWithoutExtension(name);
            string extension = Path.GetExtension(name);
            for (int i = 2; ; i++)
            {
                string candidate = string.Format("{0} ({1}){2}", stem, i, extension);
                string path = Path.Combine(folder, candidate);
                if (!File.Exists(path) && !Directory.Exists(path))
                {
                    return candidate;
                }
            }
        }

        public static IOException Exists(string path)
        {
            return new IOException("Cannot create a file when that file already exists: " + path) { HResult = AlreadyExists };
        }
    }
}
