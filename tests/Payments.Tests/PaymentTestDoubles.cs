using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;
using Nokia.Music;
using Nokia.Music.Internal.Authorization;
using Nokia.Music.Private;
using Nokia.Music.Private.Settings;
using Nokia.Payments.PaymentService;
using Nokia.Payments.States;

namespace Payments.Tests
{
    /// <summary>
    /// What the apps supply to the payment library: its settings (pointed at the stand-in) ...
    /// </summary>
    public sealed class TestPaymentSettings : IPaymentSettings
    {
        public TestPaymentSettings(string serviceDomain)
        {
            this.ServiceDomain = serviceDomain;
        }

        public string ServiceDomain { get; private set; }

        public string ClientServiceID
        {
            get { return "music"; }
        }

        public string CreditCardClientServiceID
        {
            get { return "music-cards"; }
        }
    }

    /// <summary>
    /// ... the device (a US phone) ...
    /// </summary>
    public sealed class TestDeviceInformation : IDeviceInformation
    {
        public string Imei { get { return "356000000000001"; } }

        public string Imsi { get { return "310150123456789"; } }

        public string HardwareVariant { get { return "RM-000"; } }

        public string FirmwareVersion { get { return "1.0"; } }

        public string Model { get { return "StandInPhone"; } }

        public string Platform { get { return "WindowsPhone"; } }

        public string Country { get { return "US"; } }

        public string Language { get { return "en"; } }
    }

    /// <summary>
    /// ... the user's account, which answers sign-in and password confirmation as set ...
    /// </summary>
    public sealed class TestPaymentAccount : IPaymentAccount
    {
        public TestPaymentAccount(string user, bool signedIn, bool accepts)
        {
            this.User = user;
            this.IsSignedIn = signedIn;
            this.Accepts = accepts;
        }

        public string User { get; private set; }

        public bool IsSignedIn { get; private set; }

        public bool Accepts { get; private set; }

        public int SignInCalls { get; private set; }

        public Task<PaymentAccountResponse> SignIn()
        {
            this.SignInCalls++;
            return Task.FromResult(new PaymentAccountResponse(this.Accepts, this.Accepts ? this.User : null, this.Accepts ? this.User : null));
        }

        public Task<PaymentAccountResponse> ShowConfirmPassword()
        {
            return Task.FromResult(new PaymentAccountResponse(this.Accepts, this.Accepts ? this.User : null, this.User));
        }
    }

    /// <summary>
    /// ... and its music client, signed in as the user (the payment calls travel through it); with a
    /// token of the music service stand-in its music calls are answered too.
    /// </summary>
    public sealed class TestMusicClientFactory : IMusicClientFactory
    {
        private readonly string _user;
        private readonly string _token;

        public TestMusicClientFactory(string user, string token = null)
        {
            this._user = user;
            this._token = token ?? user;
        }

        public IMusicClient Create()
        {
            return new MusicClient(new TestMusicSettings { AuthHeaderProvider = new TestAuth(this._user, this._token) });
        }

        private sealed class TestMusicSettings : FirstPartyClientSettings
        {
            public override string UserAgent
            {
                get { return "Payments.Tests/1.0"; }
            }

            protected override string GetCurrentCountryCode()
            {
                return "us";
            }

            protected override string GetCurrentLanguage()
            {
                return "en";
            }
        }

        private sealed class TestAuth : IAuthHeaderDataProvider
        {
            private readonly string _user;
            private readonly string _token;

            public TestAuth(string user, string token)
            {
                this._user = user;
                this._token = token;
            }

            public Task<string> GetUserTokenAsync()
            {
                return Task.FromResult(this._token);
            }

            public Task<string> GetUserIdAsync()
            {
                return Task.FromResult(this._user);
            }

            public string HashForTokenAuthentication(string data)
            {
                using (var hmac = new HMACSHA256(Encoding.UTF8.GetBytes("test")))
                {
                    return System.Convert.ToBase64String(hmac.ComputeHash(Encoding.UTF8.GetBytes(data)));
                }
            }

            public Task InvalidateUserTokenAsync()
            {
                return Task.CompletedTask;
            }
        }
    }
}
