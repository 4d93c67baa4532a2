/*
 * Maps a Currency element whose single code attribute is backed by the typed CurrencyCode enum;
 * CodeString converts between the two and yields null when Code is unset, so the attribute is then
 * left out.
 */
using System.Xml.Serialization;
using System.ComponentModel;
using Nokia.OPE.OpeLib.Utilities;
using Nokia.OPE.OpeLib.General;




namespace Nokia.OPE.OpeLib.Models.DataTypes.NPS
{
	[XmlRoot("Currency", Namespace="http://payment.ovi.com/nps")]
	public class NpsCurrency
	{
		[XmlIgnore]
		public CurrencyCode? Code { get; set; }
		
		[Browsable(false)]
		[XmlAttribute("code")]
		[EditorBrowsableAttribute(EditorBrowsableState.Never)]
		public string CodeString
		{
			get
			{
				if (!Code.HasValue)
					return null;
				
				return Code.StringValueOf();
			}
			set
			{
				if (value != null)
					Code = value.EnumValueOf<CurrencyCode>();
			}
		}
	}
}
