/*
 * Holds the XML reply to a purchase authorization: a result code, error title and text, the
 * service, session, products, customer, payment instrument and the NPS authorization.
 */
using System.ComponentModel;
using Nokia.OPE.OpeLib.General;
using Nokia.OPE.OpeLib.Models.DataTypes.NPS;
using Nokia.OPE.OpeLib.Models.DataTypes.OPE;
using Nokia.OPE.OpeLib.Utilities;
using System.Xml.Serialization;

namespace Nokia.OPE.OpeLib.Models
{
	[XmlRoot(Namespace = Constants.OPE_NAMESPACE_URI)]
	public class PurchaseAuthorizationResponse
	{
		[XmlIgnore]
		public PurchaseAuthorizationResult? Result { get; set; }

		/// <summary>
		/// This string mirrors Result for XmlSerializer, which cannot write a nullable enum
		/// attribute. It is null when Result is unset, and a null value leaves Result as it was.
		/// </summary>
		[XmlAttribute(AttributeName = "result")]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		public string ResultString
		{
			get { return Result == null ? null : Result.Value.StringValueOf(); }
			set { if (value != null) Result = value.EnumValueOf<PurchaseAuthorizationResult>(); }
		}

		[XmlAttribute(AttributeName = "errorText")]
		public string ErrorText { get; set; }

		[XmlAttribute(AttributeName = "errorTitle")]
		public string ErrorTitle { get; set; }

		[XmlElement]
		public Service Service { get; set; }

		[XmlElement]
		public PurchaseSession PurchaseSession { get; set; }

		[XmlElement]
		public Products Products { get; set; }

		[XmlElement]
		public CustomerInformation CustomerInformation { get; set; }

		[XmlElement]
		public PaymentInstrument PaymentInstrument { get; set; }

		/// <summary>
		/// Unlike its OPE siblings, the authorization element is read and written in the NPS
		/// namespace.
		/// </summary>
		[XmlElement(Namespace = Constants.NPS_NAMESPACE_URI)]
		public NpsAuthorization Authorization { get; set; }
	}
}
