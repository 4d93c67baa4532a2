using System;
using System.ComponentModel;
using System.Xml.Serialization;

using Nokia.OPE.OpeLib.General;
using Nokia.OPE.OpeLib.Utilities;

namespace Nokia.OPE.OpeLib.Models.DataTypes.AddCard
{
    /// <summary>
    /// The class which parses the card element of the CardPaymentMethod response.
    /// </summary>
    [XmlRoot]
    public class Card
    {
       /// <summary>
        /// The card type for the card element.
        /// </summary>
        [XmlIgnore]
        public CardPaymentMethodName? Type { get; set; }

        /// <summary>
        /// The card type attribute of the card element.
        /// </summary>
        [XmlAttribute("type"), EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
        public String TypeString
        {
            // A null Type leaves out the type attribute. On reading, the string is turned into a
            // CardPaymentMethodName through EnumValueOf.
            get { return Type.HasValue ? Type.Value.StringValueOf() : null; }
            // A missing type attribute leaves Type unchanged, so an earlier value is not cleared.
            set { if (value != null) { Type = value.EnumValueOf<CardPaymentMethodName>(); } }
        }

        /// <summary>
        /// The cardHolderName attribute of the card element.
        /// </summary>
        [XmlAttribute("cardHolderName")]
        public String CardHolderName { get; set; }
                
        /// <summary>
        /// The nickName attribute of the card element.
        /// </summary>
        [XmlAttribute("nickName")]
        public String NickName { get; set; }

        /// <summary>
        /// The cardNumber attribute of the card element.
        /// </summary>
        [XmlAttribute("cardNumber")]
        public String CardNumber { get; set; }
        
        /// <summary>
        /// The csc attribute of the card element.
        /// </summary>
        [XmlAttribute("csc")]
        public String CSC { get; set; }
        
        /// <summary>
        /// The expirationMonth attribute of the card element.
        /// </summary>
        [XmlAttribute("expirationMonth")]
        public String ExpirationMonth { get; set; }

        /// <summary>
        /// The expirationYear attribute of the card element.
        /// </summary>
        [XmlAttribute("expirationYear")]
        public String ExpirationYear { get; set; }

        /// <summary>
        /// The issueNo attribute of the card element.
        /// </summary>
        [XmlAttribute("issueNo")]
        public String IssueNo { get; set; }

        /// <summary>
        /// The startMonth attribute of the card element.
        /// </summary>
        [XmlAttribute("startMonth")]
        public String StartMonth { get; set; }

        /// <summary>
        /// The startYear attribute of the card element.
        /// </summary>
        [XmlAttribute("startYear")]
        public String StartYear { get; set; }

        /// <summary>
        /// The buyerAddress element of the CardPaymentMethod request.
        /// </summary>
        [XmlElement]
        public BuyerAddress BuyerAddress { get; set; }

        /// <summary>
        /// The cardBillingAddressReference element of the CardPaymentMethod request.
        /// </summary>
        [XmlElement]
        public BillingAddressIdentifier CardBillingAddressReference { get; set; }

        /// <summary>
        /// The cardBillingAddress element of the CardPaymentMethod request.
        /// </summary>
        [XmlElement]
        public BillingAddress CardBillingAddress { get; set; }
    }
    
}
