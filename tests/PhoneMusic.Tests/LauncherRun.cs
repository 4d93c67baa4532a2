using System;
using System.Diagnostics;
using System.IO;

namespace PhoneMusic.Tests
{
    /// <summary>
    /// Runs the phone music app's launcher as the README does (it starts the stand-ins itself), on a phone of its own
    /// (own app-data folder, kept across the runs of one instance), with a command script; gives its output.
    /// </summary>
    public sealed class LauncherRun : IDisposable
    {
        /// <summary>
        /// First run: continue past the welcome prompt, sign in when the app asks (shipped account), until home shows. (The
        /// home page shows for a moment before the sign-in page too: the sign-in page is waited for first.)
        /// </summary>
        public const string PassFirstUse =
            "tap ContinueButton\nuntil 60 UserNameTextBox\ntype UserNameTextBox tester\ntype PasswordMaskedBox Passw0rd!\ntap SignInButton\n" +
            "until 60 page: Nokia.Media.MusicClient.Pages.MainPage\n";

        private readonly string folder;

        public LauncherRun()
        {
            folder = Path.Combine(Path.GetTempPath(), "phonemusic-test-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
        }

        public string ErrorOutput { get; private set; }

        /// <summary>Environment settings given to the launcher on top of the ones above (e.g. WP_FMRADIO=on).</summary>
        public System.Collections.Generic.Dictionary<string, string> Settings { get; } = new System.Collections.Generic.Dictionary<string, string>();

        /// <summary>
        /// Runs the launcher with the commands (one per line, then quit); returns its standard output. A link given starts
        /// the app from it (the README's <c>-- --open URI</c>).
        /// </summary>
        public string Run(string commands, string openUri = null)
        {
            // In a session of its own (setsid): the app's and its agent's named mutexes are this phone's alone, as on a phone,
            // not shared with the other phones that tests run at the same time.
            var start = new ProcessStartInfo("setsid", "-w dotnet \"" + LauncherPath() + "\"" + (openUri == null ? string.Empty : " --open \"" + openUri + "\""))
            {
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
                UseShellExecute = false,
            };
            foreach (var name in new[] { "MUSIC_API_BASE_URL", "NOA_SERVER_URL", "OPE_SERVICE_BASE_URL", "ANALYTICS_COLLECTOR_URL", "PHONEMUSIC_TRACE" })
            {
                start.Environment.Remove(name);
            }

            start.Environment["XDG_DATA_HOME"] = folder;
            start.Environment["NOA_SHARED_STORE_DIR"] = Path.Combine(folder, "noa-shared");
            foreach (var setting in Settings)
            {
                start.Environment[setting.Key] = setting.Value;
            }

            using (var process = Process.Start(start))
            {
                var error = process.StandardError.ReadToEndAsync();
                var output = process.StandardOutput.ReadToEndAsync();
                process.StandardInput.Write(commands.Replace("\r", string.Empty) + "\nquit\n");
                process.StandardInput.Close();
                if (!process.WaitForExit(180000))
                {
                    process.Kill(true);
                    throw new TimeoutException("launcher did not end: " + output.Result);
                }

                ErrorOutput = error.Result;
                return output.Result;
            }
        }

        /// <summary>The part of the output from the last "show" command on.</summary>
        public static string LastShow(string output)
        {
            int at = output.LastIndexOf("> show", StringComparison.Ordinal);
            return at < 0 ? string.Empty : output.Substring(at);
        }

        /// <summary>The part of the output from the first run of the command on (up to the next command).</summary>
        public static string After(string output, string command)
        {
            int at = output.IndexOf("> " + command, StringComparison.Ordinal);
            if (at < 0)
            {
                return string.Empty;
            }

            int next = output.IndexOf("\n> ", at + 2, StringComparison.Ordinal);
            return next < 0 ? output.Substring(at) : output.Substring(at, next - at);
        }

        public void Dispose()
        {
            try { Directory.Delete(folder, true); } catch (IOException) { } catch (UnauthorizedAccessException) { }
        }

        private static string LauncherPath() => global::Tests.Shared.LauncherFiles.Find("PhoneMusic");
    }
}
