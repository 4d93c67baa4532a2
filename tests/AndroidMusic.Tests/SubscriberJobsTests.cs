using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using MusicService;
using Newtonsoft.Json.Linq;
using Xunit;

namespace AndroidMusic.Tests
{
    /// <summary>
    /// The library, playlists and the rows that show them (search's album rows, the album page's track rows, the
    /// playlists pages), which the app keeps for subscribers: each test starts the music-service stand-in in the test
    /// process, makes its listener a subscriber (and lets the subscription lapse and renews it) by in-process calls (no
    /// request, setting or command can), and runs the launcher against it in stages; the app's own entitlement checks
    /// then open the pages.
    /// </summary>
    public class SubscriberJobsTests
    {
        private const string Listener = "listener@example.org";

        private const string SignInToMain = "until 60 webView: web page http\nsubmit webView username=" + Listener + "&password=open-sesame\nuntil 30 rvDataList\n";

        private const string OpenSearch = "up\npick NavigationList 1\nuntil 30 genreList\npick genreList 0\nwait 2\nmenu 0\n";

        private const string SearchLanternsTracks =
            OpenSearch + "type searchView Lanterns\nenter searchView\n" +
            "until 10 \"Tracks (6)\"\ntap track_count_button\nuntil 5 \"[0] Dusk Road\"\n";

        // "add to playlist" on a found track asks for a new playlist's name (an empty name can't be saved), a
        // named one is created with the track and synced to the service, and the playlist's page lists it.
        [Fact]
        public void SubscriberCreatesAPlaylistWithATrackAndViewsIt()
        {
            using (var service = new MusicServiceHost())
            using (var run = new StagedRun(service))
            {
                run.Stage(SignInToMain + SearchLanternsTracks +
                    "tap expanded_menu_second\nuntil 10 CreateNewPlaylist_playlistName\n" +
                    "type CreateNewPlaylist_playlistName X\nshow\ntype CreateNewPlaylist_playlistName \nshow\n" +
                    "type CreateNewPlaylist_playlistName Road trip\nmenu 1\nuntil 10 \"playlist add confirmation body Road trip\"\nwait 3\n");
                string output = run.Output;

                // A name enables Save; emptied again, the app's own check disables it (no request for an empty name).
                string[] shows = LauncherRun.After(output, "type CreateNewPlaylist_playlistName X").Split("> show");
                Assert.Matches(@"\[1\] Save\r?\n", shows[1]);
                Assert.Contains("[1] Save (disabled)", shows[2]);
                var playlist = service.Users.Snapshot().SelectMany(u => u.Playlists).Single();
                Assert.Equal("Road trip", (string)playlist["name"]);
                Assert.Equal("t300", (string)((JArray)playlist["items"]).Single()["id"]);

                run.Stage("open garvato://show/playlist/" + (string)playlist["id"] + "/\nuntil 15 \"[0] Dusk Road\"\nshow\n");
                string page = LauncherRun.LastShow(run.Output);
                Assert.Contains("activity: PlaylistDetailsView", page);
                Assert.Contains("PlaylistDetailsView_Name: Road trip", page);
                Assert.Contains("[0] Dusk Road | The Paper Lanterns", page);
            }
        }

        // A found album plays and is taken offline from its row; a download the service refused (the subscription had
        // lapsed) is retried from the row's error button once it is renewed.
        [Fact]
        public void SubscriberPlaysAFoundAlbumAndRetriesItsFailedDownload()
        {
            using (var service = new MusicServiceHost())
            using (var run = new StagedRun(service))
            {
                run.Stage(SignInToMain + OpenSearch + "type searchView Harbour\nenter searchView\nuntil 30 \"Albums (1)\"\ntap albums_count_button\n" +
                    "until 30 \"[0] Harbour Lights\"\ntap expanded_menu_first\nuntil 30 \"Fog Horn Blues — Blue Harbour Quartet\"\n");
                Assert.Contains("Fog Horn Blues — Blue Harbour Quartet - Harbour Lights", run.Output);

                foreach (var user in service.Users.Snapshot().Where(u => u.Subscriber)) user.Subscriber = false;
                run.Stage("tap expanded_menu_second\n");
                run.WaitForRequest("medialinks/?token=local&id=t311&id=t312&quality=high&lang=en -> 403");
                Assert.True(service.Users.MakeSubscriber(Listener));

                run.Stage("tap row_error_button\nuntil 30 DialogButton2\nshow\ntap Retry\n");
                Assert.Contains("DialogButton1: Delete", LauncherRun.LastShow(run.Output));
                Assert.Contains("DialogButton2: Retry", LauncherRun.LastShow(run.Output));
                run.WaitForRequest("medialinks/?token=local&id=t311&id=t312&quality=high&lang=en -> 200");
                Assert.DoesNotContain("error:", run.Output);
                Assert.DoesNotContain("[unhandled]", run.Errors);
            }
        }

        // On an album's page a track is saved offline and added to a new playlist; the playlists page (the drawer's link)
        // lists it, and its page plays it.
        [Fact]
        public void SubscriberSavesAnAlbumTrackAndPlaysItsNewPlaylistFromThePlaylistPages()
        {
            using (var service = new MusicServiceHost())
            using (var run = new StagedRun(service))
            {
                run.Stage(SignInToMain + OpenSearch + "type searchView Ohm\nenter searchView\nuntil 30 \"Albums (1)\"\ntap albums_count_button\n" +
                    "until 30 \"[0] Ohm Sweet Ohm\"\npick albums_list_search 0\nuntil 30 \"[1] Kite Line\"\ntap expanded_menu_first\n");
                run.WaitForRequest("medialinks/?token=local&id=t306&quality=high&lang=en -> 200");

                run.Stage("tap expanded_menu_second\nuntil 30 CreateNewPlaylist_playlistName\ntype CreateNewPlaylist_playlistName Night bus\nmenu 1\n" +
                    "until 30 \"confirmation body Night bus\"\nopen garvato://show/main/\nuntil 30 rvDataList\nup\ntap Playlists\n" +
                    "until 30 \"[0] Night bus\"\npick PlaylistListFragment 0\nuntil 30 \"[0] Resistor | Paper Kites of Ohm\"\n" +
                    "tap PlaylistDetailsView_Play\nuntil 30 \"Resistor — Paper Kites of Ohm - \"\n");
                Assert.Contains("Resistor — Paper Kites of Ohm - Night bus", run.Output);
                Assert.DoesNotContain("timeout:", run.Output);
                Assert.DoesNotContain("error:", run.Output);
                Assert.DoesNotContain("[unhandled]", run.Errors);
            }
        }

        /// <summary>
        /// The launcher on a stand-in this test started (its address and the client token as the launcher's settings), fed
        /// its commands in stages: each stage ends with a `wait 0` whose answer tells that the stage has run.
        /// </summary>
        private sealed class StagedRun : IDisposable
        {
            private static readonly TimeSpan Timeout = TimeSpan.FromSeconds(180);
            private readonly string _folder = Path.Combine(Path.GetTempPath(), "android-rows-" + Guid.NewGuid().ToString("N"));
            private readonly StringBuilder _output = new StringBuilder();
            private readonly StringBuilder _errors = new StringBuilder();
            private readonly List<string> _requests = new List<string>();
            private readonly Process _process;
            private int _stages;

            public StagedRun(MusicServiceHost service)
            {
                service.Start();
                Assert.True(service.Users.MakeSubscriber(Listener));
                service.RequestAnswered += line => { lock (_requests) _requests.Add(line); };
                var start = new ProcessStartInfo("dotnet", "\"" + global::Tests.Shared.LauncherFiles.Find("Android") + "\" --data \"" + Path.Combine(_folder, "data") + "\" --open garvato://show/main/")
                {
                    RedirectStandardInput = true,
                    RedirectStandardOutput = true,
                    RedirectStandardError = true,
                    UseShellExecute = false,
                };
                start.Environment["MUSIC_API_BASE_URL"] = service.BaseAddress;
                start.Environment["MUSIC_API_CLIENT_TOKEN"] = "local";
                _process = Process.Start(start);
                _process.OutputDataReceived += (s, e) => { if (e.Data != null) lock (_output) _output.AppendLine(e.Data); };
                _process.ErrorDataReceived += (s, e) => { if (e.Data != null) lock (_errors) _errors.AppendLine(e.Data); };
                _process.BeginOutputReadLine();
                _process.BeginErrorReadLine();
            }

            public string Output
            {
                get { lock (_output) return _output.ToString(); }
            }

            public string Errors
            {
                get { lock (_errors) return _errors.ToString(); }
            }

            public void Stage(string commands)
            {
                _process.StandardInput.Write(commands + "wait 0\n");
                _process.StandardInput.Flush();
                _stages++;
                Until(() => Output.Split("> wait 0").Skip(1).Count(s => s.TrimStart().StartsWith("ok", StringComparison.Ordinal)) >= _stages, "stage " + _stages);
            }

            public void WaitForRequest(string answered)
            {
                Until(() => { lock (_requests) return _requests.Any(r => r.Contains(answered)); }, answered);
            }

            public void Dispose()
            {
                try
                {
                    _process.StandardInput.Write("quit\n");
                    _process.StandardInput.Close();
                    if (!_process.WaitForExit(60000)) _process.Kill(true);
                }
                catch (IOException) { }
                catch (InvalidOperationException) { }

                _process.Dispose();
                try { Directory.Delete(_folder, true); } catch (IOException) { } catch (UnauthorizedAccessException) { }
            }

            private void Until(Func<bool> done, string what)
            {
                var deadline = DateTime.UtcNow + Timeout;
                while (!done())
                {
                    if (DateTime.UtcNow > deadline || _process.HasExited) throw new TimeoutException("not reached: " + what + "\n" + Output);
                    Thread.Sleep(200);
                }
            }
        }
    }
}
