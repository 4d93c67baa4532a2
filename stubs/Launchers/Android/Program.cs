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

            using (var app = AndroidApp.Start(new CurrentOut(), data, open))
            {
                bool echo;
                var input = CommandLoop.OpenInput(rest.ToArray(), out echo);
                return CommandLoop.Run(app.Commands, input, Console.Out, echo);
            }
        }

        /// <summary>
        /// The host's lines ("[notification ...]") go to Console.Out as it is when they are written, so the command loop's
        /// recorder (installed when the loop begins) sees them and `until` can wait for them. The loop's own echo goes to the
        /// writer given to CommandLoop.Run (the original Console.Out) and is not recorded.
        /// </summary>
        private sealed class CurrentOut : TextWriter
        {
            public override System.Text.Encoding Encoding => Console.Out.Encoding;

            public override void Write(char value) => Console.Out.Write(value);

            public override void Write(string value) => Console.Out.Write(value);

            public override void WriteLine(string value) => Console.Out.WriteLine(value);
        }
    }
}
