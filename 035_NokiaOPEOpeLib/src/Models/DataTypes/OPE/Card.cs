using System.Xml.Serialization;
using Nokia.OPE.OpeLib.Utilities;

namespace Nokia.OPE.OpeLib.Models.DataTypes.OPE
{
    /// <summary>
    /// OPE Card data type represents a payment card of a user. 
    /// A minimal version of the XML document for creating a payment method, tokenize a payment method and storing an
    /// anonymous payment method:
    /// <code>
    /// &lt;opes:card/&gt;
    /// </code>
    /// </summary>
    [XmlRootAttribute]
    public class Card
    {
        /// <summary>
        /// Name of the card.
        /// </summary>
        [XmlAttributeAttribute("name")]
        public string Name { get; set; }

        /// <summary>
        /// The full card number.
        /// </summary>
        [XmlAttribute("cardNumber")]
        public string CardNumber { get; set; }

        /// <summary>
        /// The card expiration date; specified as mmyy [sic].
        /// </summary>
        [XmlAttribute("expirationDate")]
        public string ExpirationDate { get; set; }

        /// <summary>
        /// The card security code for the payment method.
        /// </summary>
        [XmlIgnore]
        public string CardSecurityCode { get; set; }

        /// <summary>
        /// String representation of <see cref="CardSecurityCode"/> property
        /// </summary>
        [XmlAttribute("cardSecurityCode")]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        [System.ComponentModel.Browsable(false)]
        public string CardSecurityCodeString
        {
            // A null CardSecurityCode leaves the cardSecurityCode attribute out of the XML.
            get { return this.CardSecurityCode; }
            // Kept as text, so leading zeros survive a read and write.
            set
            {
                // Null is ignored, so this setter never clears a security code already held.
                if (value != null)
                    CardSecurityCode = value;
            }
        }

        /// <summary>
        /// Start date; specified as mmyy [sic].
        /// </summary>
        [XmlAttributeAttribute("startDate")]
        public string StartDate { get; set; }

        /// <summary>
        /// Issue number of the card.
        /// </summary>
        [XmlAttributeAttribute("issueNumber")]
        public string IssueNumber { get; set; }

        /// <summary>
        /// ID of the billing address.
        /// </summary>
        [XmlAttributeAttribute("addressId")]
        public string AddressId { get; set; }

        /// <summary>
        /// Actual, embedded billing address.
        /// </summary>
        [XmlElement]
        public Address Address { get; set; }
    }
}
