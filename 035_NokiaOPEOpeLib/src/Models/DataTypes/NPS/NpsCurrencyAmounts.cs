/*
 * Maps a CurrencyAmounts element: a code attribute for the currency, a list of Amount children,
 * and optional Minimum and Maximum child elements carrying decimal bounds.
 */
using System.Xml.Serialization;
using System.Collections.Generic;
using System.ComponentModel;
using Nokia.OPE.OpeLib.Utilities;

using Nokia.OPE.OpeLib.General;

namespace Nokia.OPE.OpeLib.Models.DataTypes.NPS
{
	[XmlRoot("CurrencyAmounts", Namespace="http://payment.ovi.com/nps")]
	public class NpsCurrencyAmounts
	{
		/// <summary>
		/// In the XML this value appears as the attribute code, not currencyCode.
		/// </summary>
		[XmlIgnore]
		public CurrencyCode? CurrencyCode { get; set; }
		
		[EditorBrowsableAttribute(EditorBrowsableState.Never)]
		[XmlAttribute("code")]
		[Browsable(false)]
		public string CurrencyCodeString
		{
			get
			{
				if (!CurrencyCode.HasValue)
					return null;
				
				return CurrencyCode.StringValueOf();
			}
			set
			{
				if (value != null)
					CurrencyCode = value.EnumValueOf<CurrencyCode>();
			}
		}


		/// <summary>
		/// The explicit name Amount makes each list item a repeated Amount element instead of one
		/// named after the property.
		/// </summary>
		[XmlElement("Amount", Namespace="http://payment.ovi.com/nps")]
		public List<NpsAmount> AmountList { get; set; }


		[XmlElement(Namespace="http://payment.ovi.com/nps")]
		public NpsCurrencyMinimumValue Minimum { get; set; }


		[XmlElement(Namespace="http://payment.ovi.com/nps")]
		public NpsCurrencyMaximumValue Maximum { get; set; }
	}
}
