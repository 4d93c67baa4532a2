using System;
using System.IO;

namespace Tests.Shared
{
    /// <summary>Where the launchers the tests run are built (linked into each launcher-driven test project).</summary>
    internal static class LauncherFiles
    {
        /// <summary>stubs/Launchers/NAME/bin/CONFIGURATION/net10.0/NAME.Launcher.dll of this repository, built as the tests are.</summary>
        public static string Find(string name)
        {
            string here = AppContext.BaseDirectory;
            string configuration = new DirectoryInfo(here).Parent.Name;
            var dir = new DirectoryInfo(here);
            while (dir != null && !File.Exists(Path.Combine(dir.FullName, "All.sln")))
            {
                dir = dir.Parent;
            }

            if (dir == null) throw new InvalidOperationException("repository root not found from " + here);
            string path = Path.Combine(dir.FullName, "stubs", "Launchers", name, "bin", configuration, "net10.0", name + ".Launcher.dll");
            if (!File.Exists(path)) throw new FileNotFoundException("launcher not built", path);
            return path;
        }
    }
}
