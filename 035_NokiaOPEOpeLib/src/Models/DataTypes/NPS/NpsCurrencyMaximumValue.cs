/*
 * Maps a CurrencyMaximumValue element, used as the Maximum child of NpsCurrencyAmounts, whose
 * value attribute holds a decimal; ValueString converts through XmlExtensions, and a missing
 * attribute leaves Value null.
 */
using System.Xml.Serialization;
using System.ComponentModel;
using Nokia.OPE.OpeLib.Utilities;
using Nokia.OPE.OpeLib.General;




namespace Nokia.OPE.OpeLib.Models.DataTypes.NPS
{
	[XmlRoot("CurrencyMaximumValue", Namespace="http://payment.ovi.com/nps")]
	public class NpsCurrencyMaximumValue
	{
		[XmlIgnore]
		public decimal? Value { get; set; }
		
		[EditorBrowsableAttribute(EditorBrowsableState.Never)]
		[XmlAttribute("value")]
		[Browsable(false)]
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
