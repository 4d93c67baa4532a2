// Stand-in for the account sign-in service: the command-line entry (standalone server on 127.0.0.1).
using System;
using System.Globalization;
using System.Threading;

namespace SignInService
{
    /// <summary>
    /// SignInService [port] [accounts.json]: port from the argument, else SIGNIN_SERVICE_PORT, else 8791 (0 picks a
    /// free one); accounts from the file argument, else SIGNIN_SERVICE_DATA, else accounts.json beside the program.
    /// Prints the address to give the SDK as NOA_SERVER_URL, then serves until Ctrl+C (SIGINT) or SIGTERM.
    /// </summary>
    public static class Program
    {
        public const string PortSetting = "SIGNIN_SERVICE_PORT";

        public static int Main(string[] args)
        {
            int port = 8791;
            string portText = args.Length > 0 ? args[0] : Environment.GetEnvironmentVariable(PortSetting);
            if (!string.IsNullOrEmpty(portText) && !int.TryParse(portText, NumberStyles.Integer, CultureInfo.InvariantCulture, out port))
            {
                Console.Error.WriteLine("usage: SignInService [port] [accounts.json]");
                return 2;
            }

            var accounts = AccountStore.Load(args.Length > 1 ? args[1] : null);
            using (var host = new SignInServiceHost(accounts))
            {
                host.Log = line => Console.WriteLine(line);
                host.Start(port);
                Console.WriteLine("Sign-in service stand-in listening on " + host.BaseAddress + " (set NOA_SERVER_URL=" + host.BaseAddress + ")");
                Console.Out.Flush();

                var done = new ManualResetEventSlim();
                Console.CancelKeyPress += (sender, e) =>
                {
                    e.Cancel = true;
                    done.Set();
                };
                AppDomain.CurrentDomain.ProcessExit += (sender, e) => done.Set();
                done.Wait();
            }
            return 0;
        }
    }
}
