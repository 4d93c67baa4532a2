/*
 * Maps a Customer element: username, accountId and taxId as plain string attributes, plus a result
 * attribute backed by the typed GeneralValueResult enum.
 */
using System.Xml.Serialization;
using System.ComponentModel;
using Nokia.OPE.OpeLib.Utilities;
using Nokia.OPE.OpeLib.General;


namespace Nokia.OPE.OpeLib.Models.DataTypes.NPS
{
	[XmlRoot("Customer", Namespace="http://payment.ovi.com/nps")]
	public class NpsCustomer
	{
		[XmlIgnore]
		public GeneralValueResult? Result { get; set; }

		[EditorBrowsableAttribute(EditorBrowsableState.Never)]
		[XmlAttribute("result")]
		[Browsable(false)]
		public string ResultString
		{
			get
			{
				// Null when unset, so XmlSerializer omits the result attribute; otherwise
				// StringValueOf supplies its text.
				if (!Result.HasValue)
					return null;

				return Result.StringValueOf();

			}
			set
			{
				if (value != null)
					Result = value.EnumValueOf<GeneralValueResult>();
			}
		}


		[XmlAttribute("username")]
		public string UserName { get; set; }


		[XmlAttribute("accountId")]
		public string AccountId { get; set; }


		[XmlAttribute("taxId")]
		public string TaxId { get; set; }
	}
}
