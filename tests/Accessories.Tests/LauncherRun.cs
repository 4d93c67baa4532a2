using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;

namespace Accessories.Tests
{
    /// <summary>
    /// Runs the accessories app's launcher as the README does, on a fresh phone (own data folders), with a command script,
    /// and gives its output and what the stand-in accessories and service received.
    /// </summary>
    public sealed class LauncherRun : IDisposable
    {
        public const string AcceptFirstUse = "tap nextButton\ntap nextButton\ntap nextButton\ntap nextButton\nwait 3\n";

        private readonly string folder;

        public LauncherRun()
        {
            folder = Path.Combine(Path.GetTempPath(), "accessories-test-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            Environment = new Dictionary<string, string>
            {
                { "WINRT_DATA_DIR", Path.Combine(folder, "winrt") },
                { "XDG_DATA_HOME", Path.Combine(folder, "xdg") },
                { "DEVICEHUB_ACCESSORIES_LOG", Path.Combine(folder, "received.log") },
                { "DEVICEHUB_SERVICE_DIR", Path.Combine(folder, "service") },
            };
        }

        public Dictionary<string, string> Environment { get; private set; }

        public string Folder { get { return folder; } }

        /// <summary>What the accessories and the accessories service received, one line each.</summary>
        public IReadOnlyList<string> Received
        {
            get
            {
                string log = Environment["DEVICEHUB_ACCESSORIES_LOG"];
                return File.Exists(log) ? File.ReadAllLines(log) : new string[0];
            }
        }

        /// <summary>The launcher's standard error of the last run (e.g. the URIs launched, "[launcher] URI").</summary>
        public string ErrorOutput { get; private set; }

        /// <summary>Runs the launcher with the commands (one per line); returns its standard output.</summary>
        public string Run(string commands)
        {
            var start = new ProcessStartInfo("dotnet", "\"" + LauncherPath() + "\"")
            {
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
                UseShellExecute = false,
            };
            foreach (var pair in Environment)
            {
                start.Environment[pair.Key] = pair.Value;
            }
            using (var process = Process.Start(start))
            {
                var error = process.StandardError.ReadToEndAsync();
                process.StandardInput.Write(commands.Replace("\r", string.Empty) + "\nquit\n");
                process.StandardInput.Close();
                string output = process.StandardOutput.ReadToEnd();
                if (!process.WaitForExit(120000))
                {
                    process.Kill(true);
                    throw new TimeoutException("launcher did not end: " + output);
                }
                ErrorOutput = error.Result;
                return output;
            }
        }

        public void Dispose()
        {
            try { Directory.Delete(folder, true); } catch (IOException) { } catch (UnauthorizedAccessException) { }
        }

        private static string LauncherPath()
        {
            string here = AppContext.BaseDirectory;
            string configuration = new DirectoryInfo(here).Parent.Name;
            var dir = new DirectoryInfo(here);
            while (dir != null && !File.Exists(Path.Combine(dir.FullName, "All.sln")))
            {
                dir = dir.Parent;
            }
            if (dir == null) throw new InvalidOperationException("repository root not found from " + here);
            string path = Path.Combine(dir.FullName, "stubs", "Launchers", "Accessories", "bin", configuration, "net10.0", "Accessories.Launcher.dll");
            if (!File.Exists(path)) throw new FileNotFoundException("launcher not built", path);
            return path;
        }
    }
}
