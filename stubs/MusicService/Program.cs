// Stand-in for the music service host process: starts the local music service on 127.0.0.1.
using System;
using System.Globalization;
using System.Threading;

namespace MusicService
{
    /// <summary>
    /// Runs the stand-in: `MusicService [port]`, or the port from MUSICSERVICE_PORT, default 8801.
    /// Stops on Ctrl+C or when standard input closes with "quit".
    /// </summary>
    public static class Program
    {
        public const int DefaultPort = 8801;

        public static int Main(string[] args)
        {
            var port = DefaultPort;
            var text = args.Length > 0 ? args[0] : Environment.GetEnvironmentVariable("MUSICSERVICE_PORT");
            if (!string.IsNullOrEmpty(text) && !int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out port))
            {
                Console.Error.WriteLine("usage: MusicService [port]");
                return 2;
            }

            using (var host = new MusicServiceHost())
            {
                host.Start(port);
                Console.WriteLine("Music service stand-in listening on " + host.BaseAddress);
                Console.WriteLine("Point the clients at it with MUSIC_API_BASE_URL=" + host.BaseAddress.TrimEnd('/'));
                host.RequestAnswered += line => Console.WriteLine(line);
                var stop = new ManualResetEventSlim();
                Console.CancelKeyPress += (s, e) => { e.Cancel = true; stop.Set(); };
                AppDomain.CurrentDomain.ProcessExit += (s, e) => stop.Set();
                stop.Wait();
                host.Stop();
            }

            return 0;
        }
    }
}
