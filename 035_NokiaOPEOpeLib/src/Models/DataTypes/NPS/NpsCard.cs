/*
 * Maps a Card element: an optional nested Address element, plus card number, security code,
 * expiration date, issue number, name and start date as attributes.
 */
using System.Xml.Serialization;
using Nokia.OPE.OpeLib.Utilities;
using Nokia.OPE.OpeLib.General;


namespace Nokia.OPE.OpeLib.Models.DataTypes.NPS
{
	[XmlRoot("Card", Namespace="http://payment.ovi.com/nps")]
	public class NpsCard
	{
		[XmlElement(Namespace="http://payment.ovi.com/nps")]
		public NpsAddress Address { get; set; }


		[XmlAttribute("cardNumber")]
		public string CardNumber { get; set; }


		[XmlAttribute("cardSecurityCode")]
		public string CardSecurityCode { get; set; }


		/// <summary>
		/// Dates stay raw strings here; this class neither parses nor checks any format.
		/// </summary>
		[XmlAttribute("expirationDate")]
		public string ExpirationDate { get; set; }


		[XmlAttribute("issueNumber")]
		public string IssueNumber { get; set; }


		[XmlAttribute("name")]
		public string Name { get; set; }


		[XmlAttribute("startDate")]
		public string StartDate { get; set; }
	}
}
