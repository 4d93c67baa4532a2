// Stand-in for UPnP and WS-Discovery devices on this machine: runs NetworkDeviceServer until standard input closes
// or Ctrl+C; prints what it receives. Argument: the devices file (default devices.json beside the program).
using System;
using System.Threading;
using Stubs.NetworkDevices;

public static class Program
{
    public static void Main(string[] args)
    {
        using (var server = new NetworkDeviceServer(NetworkDeviceServer.Load(args.Length > 0 ? args[0] : null)))
        {
            server.Logged += line => Console.WriteLine(line);
            server.Start();
            Console.WriteLine("network devices answering on 127.0.0.1 (SSDP " + NetworkDeviceServer.Port(1900) + ", WS-Discovery " + NetworkDeviceServer.Port(3702) + ")");
            var done = new ManualResetEvent(false);
            Console.CancelKeyPress += (s, e) => { e.Cancel = true; done.Set(); };
            new Thread(() => { while (Console.In.ReadLine() != null) { } done.Set(); }) { IsBackground = true }.Start();
            done.WaitOne();
        }
    }
}
