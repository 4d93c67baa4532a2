// Launcher of the tablet music app on the WinRT stand-in (the OS's part only): points the app's music-service
// setting at this machine's stand-in (the one MUSIC_API_BASE_URL names, else one started here on a free port),
// creates the real App, raises the launch activation (OnLaunched) as Windows does, shows the window's content, then
// runs the command loop (stdin, or the script file given): show, tap, type, pick, menu, back, open URI, wait, quit,
// plus search TEXT (search charm), settings (settings charm), share, suspend.
using System;
using System.IO;
using Nokia.Music.Private.Settings;
using StandIn.WinRT;

namespace TabletMusic.Launcher
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            // TABLET_TRACE=1 prints every exception as it is thrown (to stderr), for finding
            // failures the command loop reports only by their outer message.
            if (Environment.GetEnvironmentVariable("TABLET_TRACE") == "1")
            {
                AppDomain.CurrentDomain.FirstChanceException += (sender, e) =>
                    Console.Error.WriteLine("[trace] " + e.Exception.GetType().Name + ": " + e.Exception.Message + "\n" + e.Exception.StackTrace);
            }

            // The package folder: the pages' .xaml and the app's content sit beside the program.
            Directory.SetCurrentDirectory(AppContext.BaseDirectory);

            MusicService.MusicServiceHost musicService = null;
            if (MusicServiceEndpoint.BaseUrl == null)
            {
                musicService = new MusicService.MusicServiceHost();
                musicService.Start(0);
                MusicServiceEndpoint.BaseUrl = musicService.BaseAddress;
                Console.Error.WriteLine("[music service] " + musicService.BaseAddress);
            }

            if (MusicServiceEndpoint.ClientToken == null)
            {
                // The stand-in accepts any client token; the app's own token ships encoded and is not decoded here.
                MusicServiceEndpoint.ClientToken = "local";
            }

            try
            {
                var host = new WinRtHost();
                host.Launch(() => new Nokia.Entertainment.Music.Client.App());
                return host.RunCommands(args);
            }
            finally
            {
                if (musicService != null)
                {
                    musicService.Stop();
                }
            }
        }
    }
}
