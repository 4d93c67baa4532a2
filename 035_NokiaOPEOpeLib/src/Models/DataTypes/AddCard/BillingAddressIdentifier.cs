using System.Xml.Serialization;

namespace Nokia.OPE.OpeLib.Models.DataTypes.AddCard
{
    /// <summary>
    /// The class which parses the cardBillingAddressReference element of the
    /// CardPaymentMethod request
    /// </summary>
    [XmlRoot]
    public class BillingAddressIdentifier
    {
        /// <summary>
        /// The id attribute of the cardBillingAddressReference element
        /// </summary>
        [XmlAttribute("id")]
        public string Id { get; set; }
    }
}
