// The stand-ins the phone music app talks to, on this machine: each one the environment names (a running stand-in),
// else one started in this process on its usual port (a free one when that is taken). The app's settings are pointed
// at them: the music service (MusicServiceEndpoint), sign-in (NOA_SERVER_URL), payment (OpeServiceEndpoint) and the
// analytics configuration service (Analytics.ConfigurationServiceUri).
using System;
using System.Collections.Generic;
using Nokia.Music.Private.Settings;

namespace PhoneMusic.Launcher
{
    public sealed class LocalServices : IDisposable
    {
        private readonly List<IDisposable> _started = new List<IDisposable>();

        public string MusicService { get; private set; }

        public string SignIn { get; private set; }

        public string Payment { get; private set; }

        public Uri Analytics { get; private set; }

        /// <summary>Starts what the environment doesn't name and points the app's settings at all four.</summary>
        public static LocalServices Start(bool quiet = false)
        {
            var services = new LocalServices();
            try
            {
                services.StartAll(quiet);
            }
            catch
            {
                services.Dispose();
                throw;
            }

            return services;
        }

        public void Dispose()
        {
            for (int i = _started.Count - 1; i >= 0; i--)
            {
                try
                {
                    _started[i].Dispose();
                }
                catch (Exception)
                {
                    // A stand-in that fails to stop is left to the process end.
                }
            }

            _started.Clear();
        }

        private void StartAll(bool quiet)
        {
            MusicService.MusicServiceHost musicHost = null;
            MusicService = MusicServiceEndpoint.BaseUrl;
            if (MusicService == null)
            {
                musicHost = new MusicService.MusicServiceHost();
                if (Environment.GetEnvironmentVariable("PHONEMUSIC_SERVICE_LOG") == "1")
                {
                    // Every request the music service answered, to stderr ("GET /1.x/... -> 200").
                    musicHost.RequestAnswered += line => Console.Error.WriteLine("[music service] " + line);
                }

                StartOnPort(port => musicHost.Start(port), 8801);
                _started.Add(musicHost);
                MusicService = musicHost.BaseAddress;
                MusicServiceEndpoint.BaseUrl = MusicService;
            }

            if (MusicServiceEndpoint.ClientToken == null)
            {
                // The stand-in accepts any client token; the app's own token ships encoded and is not decoded here.
                MusicServiceEndpoint.ClientToken = "local";
            }

            SignIn = Environment.GetEnvironmentVariable("NOA_SERVER_URL");
            if (string.IsNullOrEmpty(SignIn))
            {
                // The sign-in service's accounts with the account ids the phone app reads (GUIDs), unless
                // SIGNIN_SERVICE_DATA names another file.
                string accounts = Environment.GetEnvironmentVariable(SignInService.AccountStore.DataFileSetting);
                var host = new SignInService.SignInServiceHost(SignInService.AccountStore.Load(
                    string.IsNullOrEmpty(accounts) ? System.IO.Path.Combine(AppContext.BaseDirectory, "accounts.phone.json") : accounts));
                StartOnPort(port => host.Start(port), 8791);
                _started.Add(host);
                SignIn = host.BaseAddress;
                Environment.SetEnvironmentVariable("NOA_SERVER_URL", SignIn);
                if (musicHost != null)
                {
                    // The phone app calls the music service with its account-service token, which the music
                    // service takes as that account's user (the stand-ins check it between them).
                    musicHost.Users.ExternalTokenAccount = token =>
                    {
                        var grant = host.Tokens.Read(token, SignInService.TokenGrant.AccessToken);
                        return grant == null ? null : grant.AccountId;
                    };
                }
            }

            Payment = Nokia.OPE.OpeLib.General.OpeServiceEndpoint.BaseUrl;
            if (string.IsNullOrEmpty(Payment))
            {
                var host = new PaymentService.PaymentServiceHost();
                StartOnPort(port => host.Start(port), 8802);
                _started.Add(host);
                Payment = host.BaseAddress;
                Nokia.OPE.OpeLib.General.OpeServiceEndpoint.BaseUrl = Payment;
            }

            string analytics = Environment.GetEnvironmentVariable("ANALYTICS_COLLECTOR_URL");
            if (string.IsNullOrEmpty(analytics))
            {
                AnalyticsCollector.CollectorServer collector = null;
                StartOnPort(port => (collector = new AnalyticsCollector.CollectorServer(port)).Start(), 8790);
                _started.Add(collector);
                Analytics = collector.BaseUri;
            }
            else
            {
                Analytics = new Uri(analytics);
            }

            Nokia.InAppAnalytics.Analytics.ConfigurationServiceUri = Analytics;

            if (!quiet)
            {
                Console.Error.WriteLine("[music service] " + MusicService);
                Console.Error.WriteLine("[sign-in] " + SignIn);
                Console.Error.WriteLine("[payment] " + Payment);
                Console.Error.WriteLine("[analytics] " + Analytics);
            }
        }

        private static void StartOnPort(Action<int> start, int usualPort)
        {
            try
            {
                start(usualPort);
            }
            catch (Exception)
            {
                // The usual port is taken (another copy runs): any free port does as well.
                start(0);
            }
        }
    }
}
