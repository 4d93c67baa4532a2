/*
 * Maps a ProtectedContentLocator element whose system attribute is backed by the typed System enum
 * through SystemString, and whose Parameters appear as repeated child elements.
 */
using System.Xml.Serialization;
using System.Collections.Generic;
using System.ComponentModel;
using Nokia.OPE.OpeLib.General;
using Nokia.OPE.OpeLib.Utilities;






namespace Nokia.OPE.OpeLib.Models.DataTypes.Catalog
{
	[XmlRoot("ProtectedContentLocator", Namespace="http://payment.ovi.com/catalog")]
	public class SciProtectedContentLocator
	{
		[XmlIgnore]
		public LicensingSystem? System { get; set; }
		
		[EditorBrowsableAttribute(EditorBrowsableState.Never)]
		[XmlAttribute("system")]
		[Browsable(false)]
		public string SystemString
		{
			get
			{
				if (!System.HasValue)
					return null;
				
				return System.StringValueOf();
			}
			set
			{
				if (value != null)
					System = value.EnumValueOf<LicensingSystem>();
			}
		}


		/// <summary>
		/// Without XmlArray, each parameter is written directly under the locator with no wrapper
		/// element.
		/// </summary>
		[XmlElement(Namespace="http://payment.ovi.com/catalog")]
		public List<SciLocatorParameter> Parameters { get; set; }
	}
}
