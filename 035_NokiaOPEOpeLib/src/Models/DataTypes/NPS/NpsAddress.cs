/*
 * Maps an Address element: six plain string attributes for the two address lines, city, state,
 * country and post code, plus a verificationMethod attribute backed by the typed
 * VerificationMethod enum.
 */
using System.Xml.Serialization;
using System.ComponentModel;
using Nokia.OPE.OpeLib.Utilities;

using Nokia.OPE.OpeLib.General;

namespace Nokia.OPE.OpeLib.Models.DataTypes.NPS
{
	[XmlRoot("Address", Namespace="http://payment.ovi.com/nps")]
	public class NpsAddress
	{
		[XmlAttribute("line1")]
		public string Line1 { get; set; }
		
		[XmlAttribute("line2")]
		public string Line2 { get; set; }
		
		[XmlAttribute("city")]
		public string City { get; set; }
		
		[XmlAttribute("state")]
		public string State { get; set; }
		
		[XmlAttribute("country")]
		public string Country { get; set; }
		
		[XmlAttribute("postCode")]
		public string PostCode { get; set; }
		
		/// <summary>
		/// Ignored by XmlSerializer; VerificationMethodString carries it to and from XML.
		/// </summary>
		[XmlIgnore]
		public AddressVerificationMethod? VerificationMethod { get; set; }
	        
	        [Browsable(false)]
	        [EditorBrowsableAttribute(EditorBrowsableState.Never)]
	        [XmlAttribute("verificationMethod")]
	        public string VerificationMethodString
	        {
	            get
	            {
	                // Returning null when unset makes XmlSerializer omit the verificationMethod
	                // attribute entirely.
	                if (!VerificationMethod.HasValue)
	                    return null;
	                
	                return VerificationMethod.StringValueOf();
	            }
	            set
	            {
	                // Only a present attribute is converted; null leaves the enum as it was.
	                if (value != null)
	                    VerificationMethod = value.EnumValueOf<AddressVerificationMethod>();
	            }
	        }
	}
}
