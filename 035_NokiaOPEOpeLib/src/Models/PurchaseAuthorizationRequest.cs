/*
 * Builds the XML request that authorizes a purchase paid with a stored payment instrument. The
 * constructor validates its inputs, then fills the service, session and customer elements from the
 * session, and the product and instrument elements from the parameters. Authorization,
 * ClientCapabilities and PaymentProvider are not set by the constructor and stay null unless a
 * caller assigns them.
 */
using Nokia.OPE.OpeLib.Models.DataTypes.NPS;
using Nokia.OPE.OpeLib.Models.DataTypes.OPE;
using System.Xml.Serialization;
using System.Collections.Generic;
using Nokia.OPE.OpeLib.General;
using Nokia.OPE.OpeLib.RequestInfo;

namespace Nokia.OPE.OpeLib.Models
{
	[XmlRoot(Namespace = Constants.OPE_NAMESPACE_URI)]
	public class PurchaseAuthorizationRequest
	{
		public PurchaseAuthorizationRequest() { }

		public PurchaseAuthorizationRequest(SessionData sessionData, PurchaseAuthorizationRequestParams authReqParams)
		{
			CheckParameters(sessionData, authReqParams);

			Service = new Service
						  {
							  Id = sessionData.OpeSettings.ServiceId
						  };

			PurchaseSession = new PurchaseSession
								  {
									  Id = sessionData.PurchaseSession.Id
								  };

			CustomerInformation = sessionData.CustomerInformation ?? new CustomerInformation(sessionData);

			CreateProductsElement(authReqParams);

			CreatePaymentInstrument(authReqParams.StoredInstrumentId, authReqParams.CardSecurityCode);
		}

		[XmlElement(Namespace = Constants.NPS_NAMESPACE_URI)]
		public NpsAuthorization Authorization { get; set; }

		[XmlElement]
		public ClientCapabilities ClientCapabilities { get; set; }

		[XmlElement]
		public CustomerInformation CustomerInformation { get; set; }

		[XmlElement]
		public PaymentInstrument PaymentInstrument { get; set; }

		[XmlElement(Namespace = Constants.NPS_NAMESPACE_URI)]
		public NpsPaymentProvider PaymentProvider { get; set; }

		[XmlElement]
		public Products Products { get; set; }

		[XmlElement]
		public PurchaseSession PurchaseSession { get; set; }

		[XmlElement]
		public Service Service { get; set; }

		/// <summary>
		/// Checks run in order and stop at the first failure with an OpeException. The null checks
		/// on sessionData and authReqParams short-circuit first, so the later checks can
		/// dereference them.
		/// </summary>
		private void CheckParameters(SessionData sessionData, PurchaseAuthorizationRequestParams authReqParams)
		{

			if (sessionData == null || string.IsNullOrEmpty(sessionData.OpeSettings.ServiceId))
			{
				throw new OpeException(
					"Unable to create the Service element. OpeServiceId is missing from the SessionData.");

			}

			if (sessionData.PurchaseSession == null || string.IsNullOrEmpty(sessionData.PurchaseSession.Id))
			{
				throw new OpeException(
					"Unable to create the PurchaseSession element. PurchaseSessionIs is missing from the SessionData.");

			}

			if (authReqParams == null || string.IsNullOrEmpty(authReqParams.StoredInstrumentId))
			{
				throw new OpeException("Missing required parameter: StoredInstrumentId");
			}

			if (string.IsNullOrEmpty(authReqParams.ProductId))
			{
				throw new OpeException("Missing required parameter: ProductId");
			}

			// A price of zero counts as missing, so a request for a free product is rejected here.
			if (authReqParams.Price == 0)
			{
				throw new OpeException("Missing required parameter: Price");
			}
		}

		private void CreatePaymentInstrument(string storedInstrumentId, string cardSecurityCode)
		{
			// A verification is created only for a non-empty security code. For "" or null it
			// stays null, while "123" yields a verification carrying "123".
			StoredInstrumentVerification storedInstrumentVerification = null;
			if (!string.IsNullOrEmpty(cardSecurityCode))
			{
				storedInstrumentVerification = new StoredInstrumentVerification
				{
					CardSecurityCode = cardSecurityCode
				};
			}

			// Whatever the parameters hold, the instrument is marked as the stored method,
			// preferred by the user, with deferred delete set.
			PaymentInstrument = new PaymentInstrument
			{
				Method = PaymentMethodType.Stored,
				UserPreferred = true,
				DeferredDelete = true,
				StoredInstrument = new StoredInstrument
				{
					Id = storedInstrumentId,
					Verification = storedInstrumentVerification
				}
			};
		}

		private void CreateProductsElement(PurchaseAuthorizationRequestParams authReqParams)
		{
			// Exactly one product is sent, and the currency code is passed through without
			// validation.
			Products = new Products
			{
				CurrencyCode = authReqParams.CurrencyCode,
				Product = new List<Product>
							  {
								  new Product
									  {
										  Id = authReqParams.ProductId,
										  Price = authReqParams.Price,
										  PriceIncludesTax = authReqParams.PriceIncludesTax
									  }
							  }
			};
		}
	}
}
