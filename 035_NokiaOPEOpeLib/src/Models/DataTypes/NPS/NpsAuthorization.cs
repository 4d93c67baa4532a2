/*
 * Maps an Authorization element made entirely of attributes: several identifiers, a receipt
 * number, a result enum and two timestamps. XmlSerializer ignores each typed nullable value, and a
 * hidden string property stands in for it. Enum results use StringValueOf and EnumValueOf, while
 * the DateTime values go through XmlExtensions.ToXmlString and ToDateTime.
 */
using System;
using System.Xml.Serialization;
using System.ComponentModel;
using Nokia.OPE.OpeLib.General;
using Nokia.OPE.OpeLib.Utilities;


namespace Nokia.OPE.OpeLib.Models.DataTypes.NPS
{
	[XmlRoot("Authorization", Namespace="http://payment.ovi.com/nps")]
	public class NpsAuthorization
	{
		[XmlAttribute("transactionId")]
		public string TransactionId { get; set; }

		[XmlIgnore]
		public AuthorizationResult? Result { get; set; }
		
		[XmlAttribute("result")]
		[EditorBrowsableAttribute(EditorBrowsableState.Never)]
		[Browsable(false)]
		public string ResultString
		{
			get
			{
				if (!Result.HasValue)
					return null;

				return Result.StringValueOf();
			}
			set
			{
				if (value != null)
					Result = value.EnumValueOf<AuthorizationResult>();
			}
		}


		[XmlAttribute("receiptNumber")]
		public string ReceiptNumber { get; set; }


		/// <summary>
		/// AuthorizationTime and CaptureTime are converted separately, so either can be present
		/// without the other.
		/// </summary>
		[XmlIgnore]
		public DateTime? AuthorizationTime { get; set; }
		
	        [Browsable(false)]
		[XmlAttribute("authorizationTime")]
		[EditorBrowsableAttribute(EditorBrowsableState.Never)]
		public string AuthorizationTimeString
		{
			get
			{
				return Utilities.XmlExtensions.ToXmlString(AuthorizationTime);
			}
			set
			{
				if (value != null)
					AuthorizationTime = Utilities.XmlExtensions.ToDateTime(value);
			}
		}


		[XmlIgnore]
		public DateTime? CaptureTime { get; set; }
		
	        [XmlAttribute("captureTime")]
		[EditorBrowsableAttribute(EditorBrowsableState.Never)]
		[Browsable(false)]
		public string CaptureTimeString
		{
			get
			{
				return Utilities.XmlExtensions.ToXmlString(CaptureTime);
			}
			set
			{
				if (value != null)
					CaptureTime = Utilities.XmlExtensions.ToDateTime(value);
			}
		}


		[XmlAttribute("orderId")]
		public string OrderId { get; set; }


		/// <summary>
		/// transactionId, pspTransactionId and pgwTransactionId are three separate attributes, each
		/// kept as an unparsed string.
		/// </summary>
		[XmlAttribute("pspTransactionId")]
		public string PspTransactionId { get; set; }


		[XmlAttribute("pgwTransactionId")]
		public string PgwTransactionId { get; set; }
	}
}
