/*
 * Holds the XML reply to a stored-instrument deletion, mapped by XmlSerializer: a result code,
 * error title and text, the service, session and customer context, and a list of stored
 * instruments.
 */
using System.Collections.Generic;
using System.ComponentModel;
using Nokia.OPE.OpeLib.General;
using Nokia.OPE.OpeLib.Models.DataTypes.OPE;
using Nokia.OPE.OpeLib.Utilities;
using System.Xml.Serialization;

namespace Nokia.OPE.OpeLib.Models
{
	[XmlRoot(Namespace = Constants.OPE_NAMESPACE_URI)]
	public class DeleteStoredInstrumentResponse
	{
		[XmlIgnore]
		public StoredInstrumentResult? Result { get; set; }

		/// <summary>
		/// XmlSerializer cannot write a nullable enum as an attribute, so this string stands in for
		/// Result. A null Result omits the attribute, and setting null leaves Result unchanged.
		/// </summary>
		[XmlAttribute(AttributeName = "result")]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		public string ResultString
		{
			get { return Result == null ? null : Result.Value.StringValueOf(); }
			set
			{
				if (value != null)
					Result = value.EnumValueOf<StoredInstrumentResult>();
			}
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
	}
}
