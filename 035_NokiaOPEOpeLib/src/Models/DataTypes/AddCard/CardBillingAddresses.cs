using System.Collections.Generic;
using System.Xml.Serialization;

namespace Nokia.OPE.OpeLib.Models.DataTypes.AddCard
{
    /// <summary>
    /// The class which parses the cardBillingAddresses element of the CardPaymentMethod info element,
    /// the cards are children.
    /// </summary>
    [XmlRoot]
    public class CardBillingAddresses
    {
        /// <summary>
        /// The elements of the cardBillingAddresses element.
        /// </summary>
        [XmlElement("BillingAddress")]
        public List<BillingAddress> BillingAddressList { get; set; }
    }
}
