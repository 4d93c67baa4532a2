// Stand-in for the payment service host process: starts the local payment service on 127.0.0.1.
using System;
using System.Globalization;
using System.Threading;

namespace PaymentService
{
    /// <summary>
    /// Runs the stand-in: `PaymentService [port]`, or the port from PAYMENTSERVICE_PORT, default 8802.
    /// Stops on Ctrl+C. It answers unpaid: no payment is ever authorised from the command line.
    /// </summary>
    public static class Program
    {
        public const int DefaultPort = 8802;

        public static int Main(string[] args)
        {
            var port = DefaultPort;
            var text = args.Length > 0 ? args[0] : Environment.GetEnvironmentVariable("PAYMENTSERVICE_PORT");
            if (!string.IsNullOrEmpty(text) && !int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out port))
            {
                Console.Error.WriteLine("usage: PaymentService [port]");
                return 2;
            }

            using (var host = new PaymentServiceHost())
            {
                host.Start(port);
                var address = host.BaseAddress.TrimEnd('/');
                Console.WriteLine("Payment service stand-in listening on " + host.BaseAddress + " (payments are refused)");
                Console.WriteLine("Point the libraries at it with OPE_SERVICE_BASE_URL=" + address + " (035) and IPaymentSettings.ServiceDomain=" + address + " (037)");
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
