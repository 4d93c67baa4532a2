// Starts the Android music app (GarvaTo.Droid) as the phone would, on the StandIn.Android host:
//   dotnet run --project stubs/Launchers/Android [-- SCRIPT] [--open URI] [--data DIR]
// The music client's endpoint setting points at the music-service stand-in: the one MUSIC_API_BASE_URL names, else one
// started here on a free port of 127.0.0.1. Then the GUIDE's commands are read (stdin or SCRIPT).
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using StandIn.Android;
using StandIn.Xaml;

namespace StandIn.AndroidLauncher
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            string open = null;
            string data = null;
            var rest = new System.Collections.Generic.List<string>();
            for (int i = 0; i < args.Length; i++)
            {
                if (args[i] == "--open" && i + 1 < args.Length) open = args[++i];
                else if (args[i] == "--data" && i + 1 < args.Length) data = args[++i];
                else rest.Add(args[i]);
            }

            using (var app = AndroidApp.Start(Console.Out, data, open))
            {
                bool echo;
                var input = CommandLoop.OpenInput(rest.ToArray(), out echo);
                return CommandLoop.Run(app.Commands, input, Console.Out, echo);
            }
        }
    }
}
