// Stand-in for the net promoter score survey server process: starts the local survey server on 127.0.0.1.
using System;
using System.Globalization;
using System.Threading;

namespace NetPromoterScore
{
    /// <summary>Runs the stand-in: `NetPromoterScore [port]` (default 8803; 0 = a free port). Stops on Ctrl+C.</summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            var port = 8803;
            if (args.Length > 0 && !int.TryParse(args[0], NumberStyles.Integer, CultureInfo.InvariantCulture, out port))
            {
                Console.Error.WriteLine("usage: NetPromoterScore [port]");
                return 2;
            }

            using (var host = new SurveyHost())
            {
                host.Log = Console.WriteLine;
                host.Start(port);
                Console.WriteLine("Survey stand-in listening on " + host.BaseAddress + " (set NPS_SURVEY_URL=" + host.BaseAddress + ")");
                var stop = new ManualResetEventSlim();
                Console.CancelKeyPress += (s, e) => { e.Cancel = true; stop.Set(); };
                AppDomain.CurrentDomain.ProcessExit += (s, e) => stop.Set();
                stop.Wait();
            }

            return 0;
        }
    }
}
