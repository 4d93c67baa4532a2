/*
 * Maps an AccessPoint element with name and platform attributes and a Properties list; XmlArray
 * wraps the list items in a Properties container element.
 */
using System.Xml.Serialization;
using System.Collections.Generic;






using Nokia.OPE.OpeLib.General;

namespace Nokia.OPE.OpeLib.Models.DataTypes.NPS
{
	[XmlRoot("AccessPoint", Namespace="http://payment.ovi.com/nps")]
	public class NpsAccessPoint
	{
		[XmlAttribute("name")]
		public string Name { get; set; }
		
		[XmlAttribute("platform")]
		public string Platform { get; set; }
		
		[XmlArray(Namespace="http://payment.ovi.com/nps")]
		public List<NpsProperty> Properties { get; set; }
	}
}
