/*
 * Maps a CustomerInformation element that groups customer, device, email, locale, mobile network
 * and subscription child elements with a list of session properties.
 */
using System.Xml.Serialization;
using System.Collections.Generic;
using Nokia.OPE.OpeLib.Utilities;
using Nokia.OPE.OpeLib.General;


namespace Nokia.OPE.OpeLib.Models.DataTypes.NPS
{
	[XmlRoot("CustomerInformation", Namespace="http://payment.ovi.com/nps")]
	public class NpsCustomerInformation
	{
		[XmlElement(Namespace="http://payment.ovi.com/nps")]
		public NpsCustomer Customer { get; set; }


		[XmlElement(Namespace="http://payment.ovi.com/nps")]
		public NpsDevice Device { get; set; }


		[XmlElement(Namespace="http://payment.ovi.com/nps")]
		public NpsEmail Email { get; set; }


		[XmlElement(Namespace="http://payment.ovi.com/nps")]
		public NpsLocale Locale { get; set; }


		[XmlElement(Namespace="http://payment.ovi.com/nps")]
		public NpsMobileNetworks MobileNetworks { get; set; }


		/// <summary>
		/// Unlike the result attributes of NpsCustomer and NpsDelivery, this one is a plain string
		/// with no enum conversion.
		/// </summary>
		[XmlAttribute("result")]
		public string Result { get; set; }


		/// <summary>
		/// XmlArray wraps the properties in a SessionProperties container element.
		/// </summary>
		[XmlArray(Namespace="http://payment.ovi.com/nps")]
		public List<NpsProperty> SessionProperties { get; set; }


		[XmlElement(Namespace="http://payment.ovi.com/nps")]
		public NpsSubscription Subscription { get; set; }
	}
}
