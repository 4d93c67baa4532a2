using System.Collections.Generic;
using Nokia.OPE.OpeLib.General;
using Nokia.OPE.OpeLib.Utilities;
using System.Xml.Serialization;

namespace Nokia.OPE.OpeLib.Models.DataTypes.AddCard
{
    /// <summary>
    /// Data for supported payment method
    /// </summary>
    [XmlRoot]
	public class PaymentMethods
    {
        /// <summary>
        /// Supported payment method
        /// </summary>
        [XmlElement("PaymentMethod")]
		public List<PaymentMethod> PaymentMethodList { get; set; }
    }
}
