/*
 * Builds the XML request for a purchase billed to the mobile operator through a direct WAP payment
 * method. The constructor validates its inputs, copies the service and session ids, reuses or
 * builds the customer information, adds one product and sets a fixed payment instrument.
 * ClientCapabilities is left null.
 */
using Nokia.OPE.OpeLib.Models.DataTypes.OPE;
using System.Xml.Serialization;
using System.Collections.Generic;
using Nokia.OPE.OpeLib.General;
using Nokia.OPE.OpeLib.RequestInfo;

namespace Nokia.OPE.OpeLib.Models
{
	[XmlRoot(Namespace = Constants.OPE_NAMESPACE_URI)]
	public class PurchaseRequest
	{
		public PurchaseRequest()
		{

		}

		public PurchaseRequest(SessionData sessionData, PurchaseRequestParams purchaseReqParams)
		{
			CheckParameters(sessionData, purchaseReqParams);

			Service = new Service
						  {
							  Id = sessionData.OpeSettings.ServiceId
						  };

			PurchaseSession = new PurchaseSession
								  {
									  Id = sessionData.PurchaseSession.Id
								  };

			// The session's CustomerInformation is reused when present; otherwise one is built
			// from the session.
			CustomerInformation = sessionData.CustomerInformation ?? new CustomerInformation(sessionData);

			CreateProductsElement(purchaseReqParams);

			CreatePaymentInstrument();
		}

		[XmlElement]
		public ClientCapabilities ClientCapabilities { get; set; }

		[XmlElement]
		public CustomerInformation CustomerInformation { get; set; }

		[XmlElement]
		public PaymentInstrument PaymentInstrument { get; set; }

		[XmlElement]
		public Products Products { get; set; }

		[XmlElement]
		public PurchaseSession PurchaseSession { get; set; }

		[XmlElement]
		public Service Service { get; set; }

		/// <summary>
		/// The first failing check throws an OpeException. sessionData and purchaseReqParams are
		/// null-checked before the later checks dereference them.
		/// </summary>
		private void CheckParameters(SessionData sessionData, PurchaseRequestParams purchaseReqParams)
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

			if (purchaseReqParams == null || string.IsNullOrEmpty(purchaseReqParams.ProductId))
			{
				throw new OpeException("Missing required parameter: ProductId");
			}

			// Zero is treated as a missing price, so a zero-price product cannot be requested.
			if (purchaseReqParams.Price == 0)
			{
				throw new OpeException("Missing required parameter: Price");
			}
		}

		private void CreatePaymentInstrument()
		{
			// No stored instrument is involved: the instrument is always operator billing via
			// direct WAP, marked as user preferred.
			PaymentInstrument = new PaymentInstrument
			{
				Category = PaymentMethodCategory.OperatorBilling,
				Method = PaymentMethodType.DirectWap,
				UserPreferred = true,
			};
		}

		private void CreateProductsElement(PurchaseRequestParams purchaseReqParams)
		{
			// Only one product is sent, and the currency code and tax flag are passed through as
			// given.
			Products = new Products
			{
				CurrencyCode = purchaseReqParams.CurrencyCode,
				Product = new List<Product>
							  {
								  new Product
									  {
										  Id = purchaseReqParams.ProductId,
										  Price = purchaseReqParams.Price,
										  PriceIncludesTax = purchaseReqParams.PriceIncludesTax
									  }
							  }
			};
		}
	}
}
