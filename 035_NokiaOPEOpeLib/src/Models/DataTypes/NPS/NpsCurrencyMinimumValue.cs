/*
 * Maps a CurrencyMinimumValue element, used as the Minimum child of NpsCurrencyAmounts, whose
 * value attribute holds a decimal; ValueString converts through XmlExtensions, and a missing
 * attribute leaves Value null.
 */
using System.Xml.Serialization;
using System.ComponentModel;
using Nokia.OPE.OpeLib.Utilities;
using Nokia.OPE.OpeLib.General;




namespace Nokia.OPE.OpeLib.Models.DataTypes.NPS
{
	[XmlRoot("CurrencyMinimumValue", Namespace="http://payment.ovi.com/nps")]
	public class NpsCurrencyMinimumValue
	{
		[XmlIgnore]
		public decimal? Value { get; set; }
		
		[Browsable(false)]
		[XmlAttribute("value")]
		[EditorBrowsableAttribute(EditorBrowsableState.Never)]
		public string ValueString
		{
			get
			{
				return Utilities.XmlExtensions.ToXmlString(Value);
			}
			set
			{
				if (value != null)
					Value = Utilities.XmlExtensions.ToDecimal(value);
			}
		}
	}
}
