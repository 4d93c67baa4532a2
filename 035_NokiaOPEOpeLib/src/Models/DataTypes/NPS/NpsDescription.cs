/*
 * Maps an NPS Description element whose text content is stored in Message, without attributes.
 */
using System.Xml.Serialization;
using System.ComponentModel;
using Nokia.OPE.OpeLib.Utilities;
using Nokia.OPE.OpeLib.General;

namespace Nokia.OPE.OpeLib.Models.DataTypes.NPS
{
	[XmlRoot("Description", Namespace="http://payment.ovi.com/nps")]
	public class NpsDescription
	{
		[XmlText]
		public string Message { get; set; }
	}
}
