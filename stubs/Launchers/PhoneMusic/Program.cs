// Launcher of the phone music app on the Windows Phone stand-in (the phone's part only): points the app at this
// machine's stand-ins (LocalServices), registers the background audio agent's entry points as tasks, creates the real
// App, raises Launching and opens the manifest's first page, then runs the command loop (stdin, or the script file
// given): show, tap, type, pick, menu, back, open URI, task NAME, wait, quit, plus the phone host's hold, enter,
// answer, tasks, deactivate.
//   task AudioPlayer            the volume control's play/pause button (the agent's OnUserAction)
//   task AudioPlayer.SkipNext   its next button; also .SkipPrevious, .Stop
// `--open URI` starts the app as the phone does for a link (musicclient:...) or a page URI (a tile, a voice command,
// a toast: /Pages/...?...) instead of the manifest's first page.
using System;
using System.IO;
using System.Threading.Tasks;
using Microsoft.Phone.BackgroundAudio;
using StandIn.WindowsPhone;

namespace PhoneMusic.Launcher
{
    public static class Program
    {
        public const string AudioPlayerTask = "AudioPlayer";

        public static int Main(string[] args)
        {
            // PHONEMUSIC_TRACE=1 prints every exception as it is thrown (to stderr).
            if (Environment.GetEnvironmentVariable("PHONEMUSIC_TRACE") == "1")
            {
                AppDomain.CurrentDomain.FirstChanceException += (sender, e) =>
                    Console.Error.WriteLine("[trace] " + e.Exception.GetType().Name + ": " + e.Exception.Message + "\n" + e.Exception.StackTrace);
            }

            // This machine runs the app as the phone emulator does (no phone maker's device).
            Microsoft.Devices.Environment.DeviceType = Microsoft.Devices.DeviceType.Emulator;

            using (var services = LocalServices.Start())
            {
                AppSettings.Apply(services);
                InstallAge.Apply();
                var host = new PhoneHost();
                RegisterAudioAgent(host);
                host.Launch(() => new Nokia.Media.MusicClient.App(), StartUri(ref args));
                return host.RunCommands(args);
            }
        }

        /// <summary>The background audio agent's entry points the phone itself uses (volume control buttons).</summary>
        public static void RegisterAudioAgent(PhoneHost host)
        {
            host.RegisterTask(AudioPlayerTask, () => UserActionAsync(
                BackgroundAudioPlayer.Instance.PlayerState == PlayState.Playing ? UserAction.Pause : UserAction.Play));
            host.TaskResolver = name =>
            {
                UserAction action;
                if (!name.StartsWith(AudioPlayerTask + ".", StringComparison.OrdinalIgnoreCase)
                    || !Enum.TryParse(name.Substring(AudioPlayerTask.Length + 1), true, out action))
                {
                    throw new InvalidOperationException("No background task '" + name + "'; the audio agent's are " + AudioPlayerTask + " and " + AudioPlayerTask + ".SkipNext/.SkipPrevious/.Stop.");
                }

                return UserActionAsync(action);
            };
        }

        /// <summary>The URI given with --open (taken out of the arguments), as the phone hands it to the app.</summary>
        private static Uri StartUri(ref string[] args)
        {
            int at = Array.IndexOf(args, "--open");
            if (at < 0 || at + 1 >= args.Length)
            {
                return null;
            }

            string uri = args[at + 1];
            var rest = new System.Collections.Generic.List<string>(args);
            rest.RemoveRange(at, 2);
            args = rest.ToArray();
            return new Uri(uri.StartsWith("/") ? uri : "/Protocol?encodedLaunchUri=" + Uri.EscapeDataString(uri), UriKind.Relative);
        }

        private static Task UserActionAsync(UserAction action)
        {
            return Task.Run(() =>
            {
                BackgroundAudioPlayer.Instance.RaiseUserAction(action);
                if (!BackgroundAudioPlayer.Instance.WaitForAgent(TimeSpan.FromSeconds(30)))
                {
                    throw new TimeoutException("The audio agent did not finish " + action + ".");
                }
            });
        }
    }
}
