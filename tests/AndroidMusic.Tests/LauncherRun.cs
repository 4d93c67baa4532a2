using System;
using System.Diagnostics;
using System.IO;

namespace AndroidMusic.Tests
{
    /// <summary>
    /// Runs the Android music app's launcher as the README does (it starts the music-service
    /// stand-in itself), on a fresh phone (own data folder), with a command script; gives its output.
    /// </summary>
    public sealed class LauncherRun : IDisposable
    {
        /// <summary>
        /// From the farewell page: "Cue the music" asks for sign-in; the stand-in's listener signs
        /// in on the web page and the farewell mix starts playing (the page's dialog comes back over
        /// the player, as the app shows it on every return to that page).
        /// </summary>
        public const string SignIn = "until 60 DialogButton1: Cue the music button\ntap DialogButton1\nuntil 60 webView: web page http\n" +
            "submit webView username=listener@example.org&password=open-sesame\nuntil 60 player_song_name: Dusk Road\nuntil 60 DialogButton1: Cue the music button\n";

        /// <summary>Sign in, then close the farewell dialog that came back over the player (it plays the mix again).</summary>
        /// The replay after the tap shows nothing new (same track, page and notification as before it), so a fixed wait lets it end.
        public const string SignInAndPlay = SignIn + "tap DialogButton1\nwait 4\n";

        private readonly string folder;

        public LauncherRun()
        {
            folder = Path.Combine(Path.GetTempPath(), "android-test-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
        }

        public string ErrorOutput { get; private set; }

        /// <summary>Runs the launcher with the commands (one per line); returns its standard output.</summary>
        public string Run(string commands, string open = null)
        {
            var arguments = "\"" + LauncherPath() + "\" --data \"" + Path.Combine(folder, "data") + "\"";
            if (open != null) arguments += " --open \"" + open + "\"";
            var start = new ProcessStartInfo("dotnet", arguments)
            {
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
                UseShellExecute = false,
            };
            start.Environment.Remove("MUSIC_API_BASE_URL");
            start.Environment.Remove("MUSIC_API_CLIENT_TOKEN");

            using (var process = Process.Start(start))
            {
                var error = process.StandardError.ReadToEndAsync();
                var output = process.StandardOutput.ReadToEndAsync();
                process.StandardInput.Write(commands.Replace("\r", string.Empty) + "\nquit\n");
                process.StandardInput.Close();
                if (!process.WaitForExit(180000))
                {
                    process.Kill(true);
                    throw new TimeoutException("launcher did not end: " + output.Result + "\nstandard error: " + error.Result);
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

        /// <summary>The part of the output after the last occurrence of the command line "> COMMAND".</summary>
        public static string After(string output, string command)
        {
            int at = output.LastIndexOf("> " + command, StringComparison.Ordinal);
            return at < 0 ? string.Empty : output.Substring(at);
        }

        public void Dispose()
        {
            try { Directory.Delete(folder, true); } catch (IOException) { } catch (UnauthorizedAccessException) { }
        }

        private static string LauncherPath() => global::Tests.Shared.LauncherFiles.Find("Android");
    }
}
