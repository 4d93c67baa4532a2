using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using MusicService;
using Newtonsoft.Json.Linq;
using Xunit;

namespace AndroidMusic.Tests
{
    /// <summary>
    /// Jobs 12 and 13 (library, playlists), which the app keeps for subscribers: each test starts the music-service
    /// stand-in in the test process, makes its listener a subscriber by an in-process call (no request, setting or
    /// command can), and runs the launcher against it; the app's own entitlement checks then open the pages.
    /// </summary>
    public class SubscriberJobsTests
    {
        private const string Listener = "listener@example.org";

        private const string SignInToMain = "until 60 webView: web page http\nsubmit webView username=" + Listener + "&password=open-sesame\nuntil 15 rvDataList\n";

        private const string SearchLanternsTracks =
            "up\npick NavigationList 1\nuntil 10 genreList\npick genreList 0\nwait 2\nmenu 0\ntype searchView Lanterns\nenter searchView\n" +
            "until 10 \"Tracks (6)\"\ntap track_count_button\nuntil 5 \"[0] Dusk Road\"\n";

        // Job 13: "add to playlist" on a found track asks for a new playlist's name (an empty name can't be saved), a
        // named one is created with the track and synced to the service, and the playlist's page lists it.
        [Fact]
        public void SubscriberCreatesAPlaylistWithATrackAndViewsIt()
        {
            using (var service = new MusicServiceHost())
            using (var run = new SubscriberRun(service))
            {
                Assert.True(service.Users.MakeSubscriber(Listener));
                string output = run.Run(SignInToMain + SearchLanternsTracks +
                    "tap expanded_menu_second\nuntil 10 CreateNewPlaylist_playlistName\n" +
                    "type CreateNewPlaylist_playlistName X\nshow\ntype CreateNewPlaylist_playlistName \nshow\n" +
                    "type CreateNewPlaylist_playlistName Road trip\nmenu 1\nuntil 10 \"playlist add confirmation body Road trip\"\nwait 3\n");

                // A name enables Save; emptied again, the app's own check disables it (no request for an empty name).
                string[] shows = LauncherRun.After(output, "type CreateNewPlaylist_playlistName X").Split("> show");
                Assert.Matches(@"\[1\] Save\r?\n", shows[1]);
                Assert.Contains("[1] Save (disabled)", shows[2]);
                var playlist = service.Users.Snapshot().SelectMany(u => u.Playlists).Single();
                Assert.Equal("Road trip", (string)playlist["name"]);
                Assert.Equal("t300", (string)((JArray)playlist["items"]).Single()["id"]);

                output = run.Run("open garvato://show/playlist/" + (string)playlist["id"] + "/\nuntil 15 \"[0] Dusk Road\"\nshow\n");
                string page = LauncherRun.LastShow(output);
                Assert.Contains("activity: PlaylistDetailsView", page);
                Assert.Contains("PlaylistDetailsView_Name: Road trip", page);
                Assert.Contains("[0] Dusk Road | The Paper Lanterns", page);
            }
        }

        /// <summary>
        /// Runs the launcher against a music-service stand-in this test started (its address and the client token as
        /// the launcher's settings), on one data folder for every run, opened with a link to the main page.
        /// </summary>
        private sealed class SubscriberRun : IDisposable
        {
            private readonly MusicServiceHost _service;
            private readonly string _folder = Path.Combine(Path.GetTempPath(), "android-subscriber-" + Guid.NewGuid().ToString("N"));

            public SubscriberRun(MusicServiceHost service)
            {
                _service = service;
                _service.Start();
            }

            public string Run(string commands)
            {
                var start = new ProcessStartInfo("dotnet", "\"" + LauncherPath() + "\" --data \"" + Path.Combine(_folder, "data") + "\" --open garvato://show/main/")
                {
                    RedirectStandardInput = true,
                    RedirectStandardOutput = true,
                    RedirectStandardError = true,
                    UseShellExecute = false,
                };
                start.Environment["MUSIC_API_BASE_URL"] = _service.BaseAddress;
                start.Environment["MUSIC_API_CLIENT_TOKEN"] = "local";
                using (var process = Process.Start(start))
                {
                    var error = process.StandardError.ReadToEndAsync();
                    var output = process.StandardOutput.ReadToEndAsync();
                    process.StandardInput.Write(commands + "\nquit\n");
                    process.StandardInput.Close();
                    if (!process.WaitForExit(180000))
                    {
                        process.Kill(true);
                        throw new TimeoutException("launcher did not end: " + output.Result);
                    }

                    GC.KeepAlive(error.Result);
                    return output.Result;
                }
            }

            public void Dispose()
            {
                try { Directory.Delete(_folder, true); } catch (IOException) { } catch (UnauthorizedAccessException) { }
            }

            private static string LauncherPath()
            {
                string here = AppContext.BaseDirectory;
                var dir = new DirectoryInfo(here);
                while (dir != null && !File.Exists(Path.Combine(dir.FullName, "All.sln"))) dir = dir.Parent;
                if (dir == null) throw new InvalidOperationException("repository root not found from " + here);
                string path = Path.Combine(dir.FullName, "stubs", "Launchers", "Android", "bin", new DirectoryInfo(here).Parent.Name, "net10.0", "Android.Launcher.dll");
                if (!File.Exists(path)) throw new FileNotFoundException("launcher not built", path);
                return path;
            }
        }
    }
}
