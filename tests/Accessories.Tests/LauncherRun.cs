using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace Accessories.Tests
{
    /// <summary>
    /// Runs the accessories app's launcher as the README does, on a fresh phone (own data folders), and talks to it command by
    /// command: each command's output comes back once the launcher has carried it out, and instead of fixed waits a test asks
    /// again (`show`, or what the stand-in accessories and service received) until what it expects is there or a time limit passes.
    /// </summary>
    public sealed class LauncherRun : IDisposable
    {
        /// <summary>The first-time-use pages accepted (three pages and the location page).</summary>
        public const string AcceptFirstUse = "tap nextButton\ntap nextButton\ntap nextButton\ntap nextButton\n";

        // Sent after a batch of commands; its echo and answer mark the end of the batch's output.
        private const string Marker = "wait 0.000";

        private static readonly TimeSpan Patience = TimeSpan.FromSeconds(30);

        private readonly string folder;
        private readonly List<string> lines = new List<string>();
        private readonly StringBuilder errors = new StringBuilder();
        private Process process;

        public LauncherRun()
        {
            folder = Path.Combine(Path.GetTempPath(), "accessories-test-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            Environment = new Dictionary<string, string>
            {
                { "WINRT_DATA_DIR", Path.Combine(folder, "winrt") },
                { "XDG_DATA_HOME", Path.Combine(folder, "xdg") },
                { "DEVICEHUB_ACCESSORIES_LOG", Path.Combine(folder, "received.log") },
                { "DEVICEHUB_SERVICE_DIR", Path.Combine(folder, "service") },
                // Each run's multicast discovery on ports of its own, so runs side by side don't hear each other.
                { "DEVICEHUB_DISCOVERY_PORT_1900", FreeUdpPort().ToString() },
                { "DEVICEHUB_DISCOVERY_PORT_3702", FreeUdpPort().ToString() },
            };
        }

        public Dictionary<string, string> Environment { get; private set; }

        /// <summary>What the accessories and the accessories service received, one line each.</summary>
        public IReadOnlyList<string> Received
        {
            get
            {
                string log = Environment["DEVICEHUB_ACCESSORIES_LOG"];
                try
                {
                    return File.Exists(log) ? File.ReadAllLines(log) : new string[0];
                }
                catch (IOException)
                {
                    return new string[0];
                }
            }
        }

        /// <summary>The launcher's standard error so far (e.g. the URIs launched, "[launcher] URI").</summary>
        public string ErrorOutput
        {
            get { lock (errors) return errors.ToString(); }
        }

        /// <summary>Everything the launcher's current (or last) process printed.</summary>
        public string Output
        {
            get { lock (lines) return string.Join("\n", lines.Where(l => l != "> " + Marker)); }
        }

        /// <summary>Carries out the commands (one per line) in the running launcher, starting it if needed; returns their output.</summary>
        public string Do(string commands)
        {
            Start();
            int from;
            lock (lines) from = lines.Count;
            process.StandardInput.Write(commands.Replace("\r", string.Empty).TrimEnd('\n') + "\n" + Marker + "\n");
            process.StandardInput.Flush();
            var deadline = DateTime.UtcNow + Patience;
            lock (lines)
            {
                while (true)
                {
                    int end = lines.FindIndex(from, l => l == "> " + Marker);
                    if (end >= 0 && lines.Count > end + 1)
                    {
                        return string.Join("\n", lines.Skip(from).Take(end - from));
                    }
                    if (process.HasExited && !reading) throw new InvalidOperationException("launcher ended: " + string.Join("\n", lines.Skip(from)) + "\n" + ErrorOutput);
                    var left = deadline - DateTime.UtcNow;
                    if (left <= TimeSpan.Zero) throw new TimeoutException("launcher did not answer '" + commands + "': " + string.Join("\n", lines.Skip(from)));
                    Monitor.Wait(lines, left < TimeSpan.FromMilliseconds(200) ? left : TimeSpan.FromMilliseconds(200));
                }
            }
        }

        /// <summary>Runs <paramref name="command"/> (by default `show`) again and again until its output satisfies
        /// <paramref name="seen"/>; returns that output, or fails with the last one.</summary>
        public string Until(Func<string, bool> seen, string command = "show", double seconds = 0)
        {
            var deadline = DateTime.UtcNow + (seconds > 0 ? TimeSpan.FromSeconds(seconds) : Patience);
            string output = Do(command);
            while (!seen(output))
            {
                if (DateTime.UtcNow > deadline) throw new TimeoutException("not seen after '" + command + "':\n" + output);
                output = Do("wait 0.2\n" + command);
            }
            return output;
        }

        /// <summary>`show` until the current page shows <paramref name="text"/>; returns the page.</summary>
        public string ShowUntil(string text)
        {
            return Until(o => o.Contains(text));
        }

        /// <summary>`show` until the current page is <paramref name="page"/> (its class name); returns the page.</summary>
        public string ShowPage(string page)
        {
            return Until(o => LastPage(o).StartsWith("page: Nokia.DeviceHub.Views." + page + " "));
        }

        /// <summary>Lets the app work until <paramref name="done"/> holds (e.g. on the standard error or a stand-in server).</summary>
        public void WaitUntil(Func<bool> done, double seconds = 0)
        {
            Until(_ => done(), "wait 0.1", seconds);
        }

        /// <summary>Lets the app work until the accessories or the service received a line satisfying <paramref name="seen"/>;
        /// returns that line.</summary>
        public string ReceivedUntil(Func<string, bool> seen)
        {
            WaitUntil(() => Received.Any(seen));
            return Received.First(seen);
        }

        /// <summary>Accepts the first-time use and shows the main page's accessories.</summary>
        public string MainPage()
        {
            Do(AcceptFirstUse + "pick MainPagePivot 0");
            return Until(o => MyDevices(o).Contains("Stereo Headset"));
        }

        /// <summary>From the main page, opens the headset's details (status, battery and times read).</summary>
        public string OpenHeadset()
        {
            MainPage();
            Do("tap Stereo Headset");
            return Until(o => LastPage(o).StartsWith("page: Nokia.DeviceHub.Views.DeviceDetailsPage") && o.Contains("\"5 h\""));
        }

        /// <summary>The output from the last page shown on.</summary>
        public static string LastPage(string output)
        {
            int at = output.LastIndexOf("page: ", StringComparison.Ordinal);
            return at < 0 ? string.Empty : output.Substring(at);
        }

        /// <summary>The main page's "my accessories" list as shown (empty when the output shows no main page).</summary>
        public static string MyDevices(string output)
        {
            string main = LastPage(output);
            int from = main.IndexOf("myDevicesList", StringComparison.Ordinal);
            int to = main.IndexOf("nearbyDevicesLLS", StringComparison.Ordinal);
            return from < 0 || to < from ? string.Empty : main.Substring(from, to - from);
        }

        /// <summary>The main page's nearby list as shown.</summary>
        public static string Nearby(string output)
        {
            string main = LastPage(output);
            int from = main.IndexOf("nearbyDevicesLLS", StringComparison.Ordinal);
            return from < 0 ? string.Empty : main.Substring(from);
        }

        /// <summary>Ends the launcher (quit) and waits for it; returns all it printed.</summary>
        public string Quit()
        {
            if (process == null) return Output;
            try
            {
                if (!process.HasExited)
                {
                    process.StandardInput.Write("quit\n");
                    process.StandardInput.Close();
                }
            }
            catch (IOException)
            {
            }
            if (!process.WaitForExit(30000))
            {
                process.Kill(true);
                throw new TimeoutException("launcher did not end: " + Output);
            }
            process.WaitForExit();
            process.Dispose();
            process = null;
            return Output;
        }

        /// <summary>A whole run: starts the launcher, carries out the commands, quits; returns that run's output.</summary>
        public string Run(string commands)
        {
            Quit();
            Do(commands);
            return Quit();
        }

        public void Dispose()
        {
            try
            {
                Quit();
            }
            catch (Exception)
            {
                try { process?.Kill(true); } catch (InvalidOperationException) { }
            }
            try { Directory.Delete(folder, true); } catch (IOException) { } catch (UnauthorizedAccessException) { }
        }

        private volatile bool reading;

        private void Start()
        {
            if (process != null) return;
            var start = new ProcessStartInfo("dotnet", "\"" + LauncherPath() + "\"")
            {
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
                UseShellExecute = false,
            };
            foreach (var pair in Environment)
            {
                start.Environment[pair.Key] = pair.Value;
            }
            lock (lines) lines.Clear();
            lock (errors) errors.Clear();
            process = new Process { StartInfo = start };
            process.ErrorDataReceived += (s, e) =>
            {
                if (e.Data != null) lock (errors) errors.AppendLine(e.Data);
            };
            process.Start();
            process.BeginErrorReadLine();
            reading = true;
            var stdout = process.StandardOutput;
            new Thread(() =>
            {
                string line;
                while ((line = stdout.ReadLine()) != null)
                {
                    lock (lines)
                    {
                        lines.Add(line);
                        Monitor.PulseAll(lines);
                    }
                }
                lock (lines)
                {
                    reading = false;
                    Monitor.PulseAll(lines);
                }
            }) { IsBackground = true }.Start();
        }

        /// <summary>A UDP port of this machine nobody uses now.</summary>
        public static int FreeUdpPort()
        {
            using (var socket = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp))
            {
                socket.Bind(new IPEndPoint(IPAddress.Loopback, 0));
                return ((IPEndPoint)socket.LocalEndPoint).Port;
            }
        }

        /// <summary>A TCP port of this machine nobody listens on now.</summary>
        public static int FreeTcpPort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        private static string LauncherPath() => global::Tests.Shared.LauncherFiles.Find("Accessories");
    }
}
