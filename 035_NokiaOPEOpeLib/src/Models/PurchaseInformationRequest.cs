/*
 * Builds the XML request for purchase information, either opening a new purchase session or naming
 * an existing one, and always sets the DisabledCards include flag. The billing model attribute is
 * written only for subscriptions.
 */
using Nokia.OPE.OpeLib.Models.DataTypes.OPE;
using System.Xml.Serialization;
using Nokia.OPE.OpeLib.General;
using Nokia.OPE.OpeLib.RequestInfo;

namespace Nokia.OPE.OpeLib.Models
{
	[XmlRoot(Namespace = Constants.OPE_NAMESPACE_URI)]
	public class PurchaseInformationRequest
	{
		public PurchaseInformationRequest() { }

		public PurchaseInformationRequest(SessionData sessionData, PurchaseInformationRequestParams infoReqParams)
		{
			CheckParameters(sessionData, infoReqParams);

			Service = new Service
						  {
							  Id = sessionData.OpeSettings.ServiceId
						  };

			// With CreateNewSession, the session element carries only the create flag and no id.
			// Otherwise it carries the stored session id, which CheckParameters has verified.
			if (infoReqParams.CreateNewSession)
			{
				PurchaseSession = new PurchaseSession
									  {
										  Create = infoReqParams.CreateNewSession
									  };
			}
			else
			{
				PurchaseSession = new PurchaseSession
									  {
										  Id = sessionData.PurchaseSession.Id
									  };
			}

			IncludeInformation = new IncludeInformation
									 {
										 DisabledCards = true
									 };

			CustomerInformation = sessionData.CustomerInformation ?? new CustomerInformation(sessionData);

			if (infoReqParams.IsSubscription)
			{
				BillingModel = BillingModel.Subscription;
			}
		}

		[XmlAttribute(AttributeName = "billingModel")]
		public BillingModel BillingModel { get; set; }

		[XmlElement]
		public CustomerInformation CustomerInformation { get; set; }

		[XmlElement]
		public IncludeInformation IncludeInformation { get; set; }

		[XmlElement]
		public PurchaseSession PurchaseSession { get; set; }

		[XmlElement]
		public Service Service { get; set; }

		/// <summary>
		/// XmlSerializer calls ShouldSerializeBillingModel by naming convention, so for any model
		/// other than Subscription the billingModel attribute is left out.
		/// </summary>
		public bool ShouldSerializeBillingModel()
		{
			return BillingModel == BillingModel.Subscription;
		}

		private void CheckParameters(SessionData sessionData, PurchaseInformationRequestParams infoReqParams)
		{

			if (sessionData == null || string.IsNullOrEmpty(sessionData.OpeSettings.ServiceId))
			{
				throw new OpeException("Unable to create the Service element. OpeServiceId is missing from the SessionData.");
			}

			// A session id is required only when an existing session is reused. infoReqParams
			// itself is read without a null check.
			if (!infoReqParams.CreateNewSession)
			{
				if (sessionData.PurchaseSession == null || string.IsNullOrEmpty(sessionData.PurchaseSession.Id))
				{
					throw new OpeException("Unable to create the PurchaseSession element. Session Id is missing from the SessionData.");
				}
			}
		}

	}
}
