/*
 * Holds the payment provider lists last passed to SetPaymentProviders; both properties stay null
 * until the first call, and each call replaces both lists.
 */
using System.Collections.Generic;
using Nokia.Music.Private.Types.Payments;

namespace GarvaTo.Features.Purchase
{
	public class PaymentProviders : ISetPaymentProviders, IPaymentProviders
	{
		public void SetPaymentProviders(AvailableProviders availableProviders)
		{
			Providers = availableProviders.Available;
			Supportedpaymentproviders = availableProviders.SupportedPaymentProviders;
		}

		public IList<PaymentProvider> Providers { get; private set; }
		public IList<string> Supportedpaymentproviders { get; private set; }
	}
}
