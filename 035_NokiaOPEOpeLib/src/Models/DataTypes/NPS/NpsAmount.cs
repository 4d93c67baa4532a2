/*
 * Maps an Amount element whose value attribute holds a decimal, converted to and from text by the
 * XmlExtensions helpers through the hidden ValueString property.
 */
using System.Xml.Serialization;
using System.ComponentModel;
using Nokia.OPE.OpeLib.Utilities;
using Nokia.OPE.OpeLib.General;


namespace Nokia.OPE.OpeLib.Models.DataTypes.NPS
{
	[XmlRoot("Amount", Namespace="http://payment.ovi.com/nps")]
	public class NpsAmount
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
				// Null input skips ToDecimal and keeps Value.
				if (value != null)
					Value = Utilities.XmlExtensions.ToDecimal(value);
			}
		}
	}
}
