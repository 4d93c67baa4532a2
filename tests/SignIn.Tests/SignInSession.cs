using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading;
using Nokia.Noa.Sdk;
using Nokia.Noa.Sdk.Interface;
using SignInService;
using StandIn.WindowsPhone;

namespace SignIn.Tests
{
    /// <summary>
    /// One test's world: the sign-in service stand-in on a free port with the test's accounts, the SDK's
    /// settings pointing at it (NOA_SERVER_URL) and its stores in a fresh folder, and an initialized
    /// NoaInterface (the phone SDK's entry point) whose events are recorded.
    /// </summary>
    internal sealed class SignInSession : IDisposable
    {
        internal const string ClientKey = "signin-tests";
        internal const string ClientSecret = "signin-tests-secret";
        internal const string Password = "Corr3ct horse";

        private static readonly string Root = Path.Combine(Path.GetTempPath(), "signin-tests-" + Environment.ProcessId);

        static SignInSession()
        {
            // Read once by the stores, so set before the SDK first touches them.
            Environment.SetEnvironmentVariable("NOA_SHARED_STORE_DIR", Path.Combine(Root, "shared"));
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", Path.Combine(Root, "data"));
            Environment.SetEnvironmentVariable("WINRT_DATA_DIR", Path.Combine(Root, "winrt"));
            // The SDK runs inside a phone app and reads the app's theme resources.
            if (System.Windows.Application.Current == null)
            {
                new System.Windows.Application();
            }
        }

        internal SignInSession(int tokenTtlSeconds = 86400, string clientSecret = ClientSecret)
        {
            this.Service = StartService(tokenTtlSeconds, "signin-tests-key");
            Environment.SetEnvironmentVariable("NOA_SERVER_URL", this.Service.BaseAddress);
            this.Noa = Initialize(clientSecret);
        }

        internal SignInServiceHost Service { get; private set; }

        internal INoaInterface Noa { get; private set; }

        internal List<ErrorStatus> SignIns { get; } = new List<ErrorStatus>();

        internal IAccount Account { get; private set; }

        internal List<TokenState> TokenStates { get; } = new List<TokenState>();

        internal static SignInServiceHost StartService(int tokenTtlSeconds, string tokenKey)
        {
            var store = AccountStore.Parse(@"{
              ""tokenKey"": """ + tokenKey + @""",
              ""clients"": [ { ""key"": """ + ClientKey + @""", ""secret"": """ + ClientSecret + @""" } ],
              ""accounts"": [ { ""accountId"": ""acc-1"", ""username"": ""tester"", ""email"": ""tester@example.test"",
                                ""password"": """ + Password + @""", ""firstName"": ""Test"", ""lastName"": ""User"",
                                ""country"": ""GB"", ""language"": ""en"", ""tokenTtlSeconds"": " + tokenTtlSeconds + @",
                                ""hasAcceptedTos"": true, ""hasAcceptedServiceSpecificTos"": true, ""hasAcceptedPrivacyPolicy"": true } ]
            }");
            var host = new SignInServiceHost(store);
            host.Start();
            return host;
        }

        /// <summary>A fresh NoaInterface initialized with the test client (and the given secret).</summary>
        private INoaInterface Initialize(string clientSecret)
        {
            INoaInterface noa = new NoaInterface();
            noa.Initialize(ClientKey, clientSecret, ServerUrl.ServerStaging, "signin-tests-service", new Dictionary<string, string>());
            // A closed instance stays subscribed to the engine, so only the current one's events count.
            noa.SignInResponseEvent += (status, account) =>
            {
                if (ReferenceEquals(noa, this.Noa))
                {
                    this.SignIns.Add(status);
                    this.Account = account;
                }
            };
            noa.TokenStateChangeEvent += state =>
            {
                if (ReferenceEquals(noa, this.Noa))
                {
                    this.TokenStates.Add(state);
                }
            };
            return noa;
        }

        /// <summary>Closes the SDK and opens it again, as a restarted app would.</summary>
        internal void Restart()
        {
            // A user restarts after the sign-in's own follow-up calls (profile, device details), which write the stores.
            var settle = Stopwatch.StartNew();
            Pump(() => settle.Elapsed > TimeSpan.FromSeconds(1));
            this.Noa.Close();
            this.Noa = Initialize(ClientSecret);
        }

        /// <summary>Signs in with the test account's name and the given password and waits for the answer.</summary>
        internal ErrorStatus SignIn(string password)
        {
            int before = this.SignIns.Count;
            this.Noa.SignInWithCredentialsTestOnly("tester", password);
            Pump(() => this.SignIns.Count > before);
            return this.SignIns[before];
        }

        /// <summary>Runs the phone's UI queue (where the SDK's timers and callbacks run) until done, at most 20 s.</summary>
        internal static void Pump(Func<bool> done)
        {
            var clock = Stopwatch.StartNew();
            while (!done())
            {
                if (clock.Elapsed > TimeSpan.FromSeconds(20))
                {
                    throw new TimeoutException("The SDK did not answer within 20 s.");
                }
                PhoneHost.RunPendingUiWork();
                Thread.Sleep(10);
            }
            PhoneHost.RunPendingUiWork();
        }

        public void Dispose()
        {
            try
            {
                this.Noa.Close();
            }
            catch (InvalidOperationException)
            {
                // Not initialized (a test closed it already).
            }
            this.Service.Dispose();
            PhoneHost.RunPendingUiWork();
            // The next test starts with no stored account.
            foreach (string folder in new[] { "shared", "data", "winrt" })
            {
                string path = Path.Combine(Root, folder);
                // The SDK's last follow-up call may still be writing a store: a delete that meets its new file is tried again.
                for (int attempt = 0; Directory.Exists(path); attempt++)
                {
                    try
                    {
                        Directory.Delete(path, true);
                    }
                    catch (IOException) when (attempt < 20)
                    {
                        Thread.Sleep(50);
                    }
                }
            }
        }
    }
}
