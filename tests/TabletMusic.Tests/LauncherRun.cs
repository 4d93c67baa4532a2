using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;

namespace TabletMusic.Tests
{
    /// <summary>
    /// Runs the tablet music app's launcher as the README does (it starts the music-service
    /// stand-in itself), on a fresh tablet (own app-data folder), with a command script; gives its
    /// output and the app's own files (Debug.log, analytics events).
    /// </summary>
    public sealed class LauncherRun : IDisposable
    {
        /// <summary>First run: agree to the terms, skip picking favourite artists, reach the main page with the
        /// service's featured mixes (each `until` returns as soon as its text shows).</summary>
        public const string PassFirstUse = "until 60 AgreeButton\ntap AgreeButton\nuntil 60 SkipButton\ntap SkipButton\nuntil 60 Late Night Jazz\n";

        /// <summary>Signs in from the settings charm with the sign-in stand-in's test account.</summary>
        public const string SignIn = "settings\ntap Sign in\nuntil 60 UserNameField\ntype UserNameField tester\ntype PasswordField Passw0rd!\ntap SignInButton\n"
            + SignedIn;

        /// <summary>Waits until the signed-in user's favourites have been asked for (the app's last sign-in step).</summary>
        public const string SignedIn = "until 60 users/a1000001/relationships/favourite/\n";

        /// <summary>Waits until the first track played in this run plays (the stand-in media element says so; the live
        /// tile, updated with the track, also shows the service's pushes).</summary>
        public const string UntilPlaying = "until 60 [media] Playing\n";

        private readonly string folder;

        public LauncherRun()
        {
            folder = Path.Combine(Path.GetTempPath(), "tablet-test-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            Environment = new Dictionary<string, string>
            {
                { "WINRT_DATA_DIR", Path.Combine(folder, "winrt") },
            };
        }

        public Dictionary<string, string> Environment { get; private set; }

        /// <summary>The app's LocalState folder.</summary>
        public string LocalState { get { return Path.Combine(folder, "winrt", "LocalState"); } }

        /// <summary>The app's own log (Logger's file log) of the runs so far.</summary>
        public string DebugLog
        {
            get
            {
                string log = Path.Combine(LocalState, "Debug.log");
                return File.Exists(log) ? File.ReadAllText(log) : string.Empty;
            }
        }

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
            start.Environment.Remove("MUSIC_API_BASE_URL");
            foreach (var pair in Environment)
            {
                start.Environment[pair.Key] = pair.Value;
            }

            using (var process = Process.Start(start))
            {
                var error = process.StandardError.ReadToEndAsync();
                process.StandardInput.Write(commands.Replace("\r", string.Empty) + "\nquit\n");
                process.StandardInput.Close();
                var output = process.StandardOutput.ReadToEndAsync();
                // Room for several `until`s that run out, so a failing script still ends with its output.
                if (!process.WaitForExit(300000))
                {
                    process.Kill(true);
                    throw new TimeoutException("launcher did not end: " + output.Result);
                }

                ErrorOutput = error.Result;
                return output.Result;
            }
        }

        /// <summary>The part of the output after the last "show" command.</summary>
        public static string LastShow(string output)
        {
            int at = output.LastIndexOf("> show", StringComparison.Ordinal);
            return at < 0 ? string.Empty : output.Substring(at);
        }

        public void Dispose()
        {
            try { Directory.Delete(folder, true); } catch (IOException) { } catch (UnauthorizedAccessException) { }
        }

        private static string LauncherPath() => global::Tests.Shared.LauncherFiles.Find("TabletMusic");
    }
}
