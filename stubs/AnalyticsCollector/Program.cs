// Stand-in for the analytics backend (configuration service and collector) that 002 and 022 upload to.
using System;
using System.Threading;

namespace AnalyticsCollector
{
    /// <summary>
    /// dotnet run --project stubs/AnalyticsCollector [-- PORT]; the port may also come from
    /// ANALYTICS_COLLECTOR_PORT (default 8790). Runs until Ctrl+C or SIGTERM.
    /// </summary>
    public static class Program
    {
        public const int DefaultPort = 8790;

        public static int Main(string[] args)
        {
            int port = DefaultPort;
            string text = args.Length > 0 ? args[0] : Environment.GetEnvironmentVariable("ANALYTICS_COLLECTOR_PORT");
            if (!string.IsNullOrEmpty(text) && !int.TryParse(text, out port))
            {
                Console.Error.WriteLine("usage: AnalyticsCollector [PORT]");
                return 2;
            }

            using (CollectorServer server = new CollectorServer(port).Start())
            {
                Console.WriteLine("analytics collector on {0} (configuration: {0}nac/analyticsEnabler, uploads: {0}collect, counts: {0}stats)", server.BaseUri);
                ManualResetEvent stop = new ManualResetEvent(false);
                Console.CancelKeyPress += (s, e) => { e.Cancel = true; stop.Set(); };
                AppDomain.CurrentDomain.ProcessExit += (s, e) => stop.Set();
                stop.WaitOne();
                Console.WriteLine("uploads: {0}, events: {1}", server.UploadCount, server.EventCount);
            }
            return 0;
        }
    }
}
