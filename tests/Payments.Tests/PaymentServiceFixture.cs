using System;
using MusicService;
using Nokia.Music.Private.Settings;
using Nokia.OPE.OpeLib.General;
using PaymentService;
using Xunit;

namespace Payments.Tests
{
    /// <summary>
    /// One payment service stand-in for all tests, on a free port; OpeLib's endpoint setting points at it.
    /// Also the music service stand-in, which the music clients' endpoint setting points at.
    /// </summary>
    public sealed class PaymentServiceFixture : IDisposable
    {
        public PaymentServiceFixture()
        {
            this.Host = new PaymentServiceHost();
            this.Host.Start(0);
            OpeServiceEndpoint.BaseUrl = this.Address;
            this.MusicHost = new MusicServiceHost();
            this.MusicHost.Start(0);
            MusicServiceEndpoint.BaseUrl = this.MusicHost.BaseAddress;
            MusicServiceEndpoint.ClientToken = "payments-tests";
        }

        public PaymentServiceHost Host { get; private set; }

        public MusicServiceHost MusicHost { get; private set; }

        /// <summary>
        /// A fresh token of the music service's listener (as after the app's sign-in).
        /// </summary>
        public TokenGrant SignInListener()
        {
            return this.MusicHost.Users.GrantForCode(this.MusicHost.Users.SignIn("listener@example.org", "open-sesame"), "read_userhistory");
        }

        /// <summary>
        /// e.g. "http://127.0.0.1:40123"
        /// </summary>
        public string Address
        {
            get { return this.Host.BaseAddress.TrimEnd('/'); }
        }

        public void Dispose()
        {
            this.Host.Dispose();
            this.MusicHost.Dispose();
            MusicServiceEndpoint.BaseUrl = null;
            MusicServiceEndpoint.ClientToken = null;
        }
    }

    [CollectionDefinition("payment service")]
    public sealed class PaymentServiceCollection : ICollectionFixture<PaymentServiceFixture>
    {
    }
}
