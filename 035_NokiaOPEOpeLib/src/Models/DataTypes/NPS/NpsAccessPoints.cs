/*
 * Maps an AccessPoints element whose entries are repeated AccessPoint children, with no wrapper
 * element.
 */
using System.Xml.Serialization;
using System.Collections.Generic;
using Nokia.OPE.OpeLib.General;



namespace Nokia.OPE.OpeLib.Models.DataTypes.NPS
{
	[XmlRoot("AccessPoints", Namespace="http://payment.ovi.com/nps")]
	public class NpsAccessPoints
	{
		[XmlElement(Namespace="http://payment.ovi.com/nps")]
		public List<NpsAccessPoint> AccessPoint { get; set; }
	}
}
