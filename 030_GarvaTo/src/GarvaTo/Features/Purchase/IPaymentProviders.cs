using Nokia.Music.Private.Types.Payments;
using System.Collections.Generic;

namespace GarvaTo.Features.Purchase
{
    /// <summary>
    /// Payment providers, and the providers supported by the device or site.
    /// </summary>
    public interface IPaymentProviders
    {
        /// <summary>
        /// List of Payment Providers available
        /// </summary>
        IList<PaymentProvider> Providers { get; } 

        /// <summary>
        /// List of Supported Payment Providers from a device/ site point of view
        /// If this list is set we must ignore that payment provider.
        /// </summary>
        IList<string> Supportedpaymentproviders { get; }

    }
}
