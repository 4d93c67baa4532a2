/*
 * Maps an AuthorizationAmounts element with an optional taxesIncluded attribute and a list of
 * CurrencyAmounts children, written as repeated siblings without a wrapper.
 */
using System.Xml.Serialization;
using System.Collections.Generic;
using System.ComponentModel;
using Nokia.OPE.OpeLib.General;
using Nokia.OPE.OpeLib.Utilities;




namespace Nokia.OPE.OpeLib.Models.DataTypes.NPS
{
	[XmlRoot("AuthorizationAmounts", Namespace="http://payment.ovi.com/nps")]
	public class NpsAuthorizationAmounts
	{
		/// <summary>
		/// Nullable so that an absent taxesIncluded attribute stays distinct from false;
		/// TaxesIncludedString converts via XmlExtensions.ToBoolean.
		/// </summary>
		[XmlIgnore]
		public bool? TaxesIncluded { get; set; }
		
		[Browsable(false)]
		[XmlAttribute("taxesIncluded")]
		[EditorBrowsableAttribute(EditorBrowsableState.Never)]
		public string TaxesIncludedString
		{
			get
			{
				return Utilities.XmlExtensions.ToXmlString(TaxesIncluded);
			}
			set
			{
				if (value != null)
					TaxesIncluded = Utilities.XmlExtensions.ToBoolean(value);
			}
		}


		[XmlElement(Namespace="http://payment.ovi.com/nps")]
		public List<NpsCurrencyAmounts> CurrencyAmounts { get; set; }
	}
}
