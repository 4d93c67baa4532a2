/*
 * Holds the XML reply to a purchase information request: a result code, error title and text,
 * service, session and customer context, stored instruments, a customer profile and NPS payment
 * method information.
 */
using System.Collections.Generic;
using System.ComponentModel;
using Nokia.OPE.OpeLib.General;
using Nokia.OPE.OpeLib.Models.DataTypes.NPS;
using Nokia.OPE.OpeLib.Models.DataTypes.OPE;
using Nokia.OPE.OpeLib.Utilities;
using System.Xml.Serialization;

namespace Nokia.OPE.OpeLib.Models
{
	[XmlRoot(Namespace = Constants.OPE_NAMESPACE_URI)]
	public class PurchaseInformationResponse
	{
		[XmlIgnore]
		public PurchaseInformationResult? Result { get; set; }

		/// <summary>
		/// Converts between the nullable Result and the result attribute, since XmlSerializer
		/// cannot write a nullable enum attribute. A null Result omits the attribute, and an
		/// incoming null is ignored.
		/// </summary>
		[XmlAttribute(AttributeName = "result")]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		public string ResultString
		{
			get { return Result == null ? null : Result.Value.StringValueOf(); }
			set { if (value != null) Result = value.EnumValueOf<PurchaseInformationResult>(); }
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
		public CustomerInformation CustomerInformation { get; set; }

		[XmlArray]
		public List<StoredInstrument> StoredInstruments { get; set; }

		[XmlElement("CustomerProfileResponse")]
		public CustomerProfileResponse CustomerProfile { get; set; }

		/// <summary>
		/// Both the list wrapper and each PaymentMethodInformation item are bound to the NPS
		/// namespace rather than the root's.
		/// </summary>
		[XmlArray(Namespace = Constants.NPS_NAMESPACE_URI)]
		[XmlArrayItem("PaymentMethodInformation", Namespace = Constants.NPS_NAMESPACE_URI)]
		public List<NpsPaymentMethodInformation> PaymentMethodInformations { get; set; }
	}
}
