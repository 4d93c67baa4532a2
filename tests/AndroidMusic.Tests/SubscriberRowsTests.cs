using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using MusicService;
using Xunit;

namespace AndroidMusic.Tests
{
    /// <summary>
    /// Issue 37 item 8: the subscriber parts of search's album rows, the album page's track rows, the playlists page and a
    /// playlist's page. Each test starts the music-service stand-in in the test process, makes its listener a subscriber
    /// (and lets the subscription lapse and renews it) by in-process calls, and runs the launcher against it in stages.
    /// </summary>
    public class SubscriberRowsTests
    {
        private const string Listener = "listener@example.org";

        private const string SignInAndSearch =
            "until 60 webView: web page http\nsubmit webView username=" + Listener + "&password=open-sesame\nuntil 30 rvDataList\n" +
            "up\npick NavigationList 1\nuntil 30 genreList\npick genreList 0\nwait 2\nmenu 0\n";

        // A found album plays and is taken offline from its row; a download the service refused (the subscription had
        // lapsed) is retried from the row's error button once it is renewed.
        [Fact]
        public void SubscriberPlaysAFoundAlbumAndRetriesItsFailedDownload()
        {
            using (var service = new MusicServiceHost())
            using (var run = new StagedRun(service))
            {
                run.Stage(SignInAndSearch + "type searchView Harbour\nenter searchView\nuntil 30 \"Albums (1)\"\ntap albums_count_button\n" +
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
                run.Stage(SignInAndSearch + "type searchView Ohm\nenter searchView\nuntil 30 \"Albums (1)\"\ntap albums_count_button\n" +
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
