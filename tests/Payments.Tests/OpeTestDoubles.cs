using System;
using System.Collections.Generic;
using System.Threading;
using Nokia.OPE.OpeLib.General;
using Nokia.OPE.OpeLib.Sso;
using StandIn.WindowsPhone;

namespace Payments.Tests
{
    /// <summary>
    /// What the phone app supplies to OpeLib: its settings (a US phone) ...
    /// </summary>
    public sealed class TestOpeSettings : IOpeSettings
    {
        public ServiceDetails AddCardServiceDetails
        {
            get { return new ServiceDetails { ServiceId = "music-cards", ConsumerKey = "key", ConsumerSecret = "secret" }; }
        }

        public string CMCC_AspToken { get; set; }

        public string CMCC_Phone { get; set; }

        public string CMCC_UA { get; set; }

        public string Country { get; set; } = "US";

        public string Imei { get { return "356000000000001"; } }

        public string Imsi { get { return "310150123456789"; } }

        public string Language { get { return "en"; } }

        public string Mcc { get { return "310"; } }

        public string Mnc { get { return "150"; } }

        public string NetworkMcc { get { return "310"; } }

        public string NetworkMnc { get { return "150"; } }

        public OpeEnvironment OpeEnvironment { get { return OpeEnvironment.PROD; } }

        public string ServiceId { get { return "music"; } }

        public string SupportUrl { get { return "http://127.0.0.1/support"; } }

        public string Variant { get; set; }
    }

    /// <summary>
    /// ... and its signed-in account, which signs requests with the user's token.
    /// </summary>
    public sealed class TestSso : SsoIntegration
    {
        public TestSso(string token)
        {
            this.Token = token;
            this.UserName = token + "@example.org";
        }

        public string Token { get; private set; }

        public override string CreateOAuthHeader(Uri requestUri, string httpMethod, string realm, KeyValuePair<string, string>[] postValues)
        {
            return "OAuth realm=\"" + realm + "\", oauth_token=\"" + this.Token + "\"";
        }

        public override string CreateOAuthHeader(Uri requestUri, string httpMethod, string realm, KeyValuePair<string, string>[] postValues, string consumerKey, string consumerSecret)
        {
            return this.CreateOAuthHeader(requestUri, httpMethod, realm, postValues);
        }

        public override bool IsManualAuthenticationTimeout(long? timeoutInMilliseconds)
        {
            return false;
        }

        public override bool IsSignedIn()
        {
            return true;
        }

        public override bool IsStale()
        {
            return false;
        }

        public override void ReAuth()
        {
        }

        public override void RetrieveTermsAndPolicyUrls(string country, string language)
        {
        }

        public override void SignIn()
        {
        }
    }

    public sealed class TestSsoFactory : ISsoIntegrationFactory
    {
        private readonly SsoIntegration _sso;

        public TestSsoFactory(string token)
        {
            this._sso = new TestSso(token);
        }

        public SsoIntegration GetSsoIntegration()
        {
            return this._sso;
        }
    }

    /// <summary>
    /// OpeLib raises its answers on the phone's UI thread: the test thread pumps that queue until the answer came.
    /// </summary>
    public static class UiThread
    {
        public static void RunUntil(Func<bool> done, int timeoutMilliseconds = 20000)
        {
            var end = DateTime.UtcNow.AddMilliseconds(timeoutMilliseconds);
            while (!done())
            {
                if (DateTime.UtcNow > end)
                {
                    throw new TimeoutException("no answer from the payment service stand-in");
                }

                PhoneHost.RunPendingUiWork();
                Thread.Sleep(5);
            }
        }
    }
}
