// Stand-in for the app-highlights server on this machine: runs AppHighlightsServer on the port given (argument or
// APPHIGHLIGHTS_PORT, default 8795) until standard input closes or Ctrl+C; prints the requests.
using System;
using System.Threading;
using Stubs.AppHighlights;

public static class Program
{
    public static void Main(string[] args)
    {
        int port;
        if (!int.TryParse(args.Length > 0 ? args[0] : Environment.GetEnvironmentVariable("APPHIGHLIGHTS_PORT"), out port))
        {
            port = 8795;
        }
        using (var server = new AppHighlightsServer(port))
        {
            server.Logged += line => Console.WriteLine(line);
            server.Start();
            Console.WriteLine("app highlights at " + server.AdapterUri);
            var done = new ManualResetEvent(false);
            Console.CancelKeyPress += (s, e) => { e.Cancel = true; done.Set(); };
            new Thread(() => { while (Console.In.ReadLine() != null) { } done.Set(); }) { IsBackground = true }.Start();
            done.WaitOne();
        }
    }
}
