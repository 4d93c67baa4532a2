/*
 * Maps a catalog ShortDescription element whose whole text content is held in Message, with no
 * attributes.
 */
using System.Xml.Serialization;
using Nokia.OPE.OpeLib.General;
using Nokia.OPE.OpeLib.Utilities;




namespace Nokia.OPE.OpeLib.Models.DataTypes.Catalog
{
	[XmlRoot("ShortDescription", Namespace="http://payment.ovi.com/catalog")]
	public class SciShortDescription
	{
		[XmlText]
		public string Message { get; set; }
	}
}
