using System;
using Nokia.OPE.OpeLib.General;
using PaymentService;
using Xunit;

namespace Payments.Tests
{
    /// <summary>
    /// One payment service stand-in for all tests, on a free port; OpeLib's endpoint setting points at it.
    /// </summary>
    public sealed class PaymentServiceFixture : IDisposable
    {
        public PaymentServiceFixture()
        {
            this.Host = new PaymentServiceHost();
            this.Host.Start(0);
            OpeServiceEndpoint.BaseUrl = this.Address;
        }

        public PaymentServiceHost Host { get; private set; }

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
        }
    }

    [CollectionDefinition("payment service")]
    public sealed class PaymentServiceCollection : ICollectionFixture<PaymentServiceFixture>
    {
    }
}
