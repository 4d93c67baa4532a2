/*
 * Builds the XML request that asks for a payment's status within an existing purchase session. The
 * service id, session id and customer data come from the session, and the transaction id comes
 * from the parameters. The parameterless constructor exists for XmlSerializer, which needs one to
 * deserialize.
 */
using Nokia.OPE.OpeLib.Models.DataTypes.NPS;
using Nokia.OPE.OpeLib.Models.DataTypes.OPE;
using System.Xml.Serialization;
using Nokia.OPE.OpeLib.General;
using Nokia.OPE.OpeLib.RequestInfo;

namespace Nokia.OPE.OpeLib.Models
{
	[XmlRoot(Namespace = Constants.OPE_NAMESPACE_URI)]
	public class PaymentStatusRequest
	{
		public PaymentStatusRequest() { }

		public PaymentStatusRequest(SessionData sessionData, PaymentStatusRequestParams paymentStatusRequestParams)
		{
			// Validation runs first so the service and session ids read below are known to be
			// non-empty. paymentStatusRequestParams is read without a check and must not be null.
			CheckParameters(sessionData);

			Service = new Service
						  {
							  Id = sessionData.OpeSettings.ServiceId
						  };

			PurchaseSession = new PurchaseSession
								  {
									  Id = sessionData.PurchaseSession.Id
								  };

			Payment = new NpsPayment
						  {
							  TransactionId = paymentStatusRequestParams.TransactionId,
						  };

			// The session's own CustomerInformation is reused when present; otherwise one is built
			// from the session.
			CustomerInformation = sessionData.CustomerInformation ?? new CustomerInformation(sessionData);
		}

		[XmlElement]
		public CustomerInformation CustomerInformation { get; set; }

		[XmlElement]
		public IncludeInformation IncludeInformation { get; set; }

		[XmlElement(Namespace = Constants.NPS_NAMESPACE_URI)]
		public NpsPayment Payment { get; set; }

		[XmlElement]
		public PurchaseSession PurchaseSession { get; set; }

		[XmlElement]
		public Service Service { get; set; }

		private void CheckParameters(SessionData sessionData)
		{

			if (sessionData == null || string.IsNullOrEmpty(sessionData.OpeSettings.ServiceId))
			{
				throw new OpeException("Unable to create the Service element. OpeServiceId is missing from the SessionData.");
			}

			if (sessionData.PurchaseSession == null || string.IsNullOrEmpty(sessionData.PurchaseSession.Id))
			{
				throw new OpeException("Unable to create the PurchaseSession element. Session Id is missing from the SessionData.");
			}
		}

	}
}
