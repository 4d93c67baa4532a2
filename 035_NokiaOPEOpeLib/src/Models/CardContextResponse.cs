using System;
using System.ComponentModel;
using System.Xml.Serialization;

using Nokia.OPE.OpeLib.General;
using Nokia.OPE.OpeLib.Models.DataTypes.AddCard;
using Nokia.OPE.OpeLib.Models.DataTypes.NPS;
using Nokia.OPE.OpeLib.Utilities;

namespace Nokia.OPE.OpeLib.Models
{
    /// <summary>
    /// The class which parses CardContext response
    /// </summary>
    [XmlRootAttribute(Namespace = "http://www.payment.example/dcommacapi")]
    public class CardContextResponse
    {
        /// <summary>
        /// Add card result
        /// </summary>
        [XmlIgnore]
        public CardContextResult? Result { get; set; }

        /// <summary>
        /// Add card result string value
        /// </summary>
        [XmlAttribute("result"), EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
        public String ResultString
        {
            // A null Result gives a null string, so the serializer leaves out the result
            // attribute.
            get { return Result.HasValue ? Result.Value.StringValueOf() : null; }
            // A null attribute value leaves Result as it was, instead of clearing it. The string
            // is turned into an enum through EnumValueOf.
            set { if (value != null) { Result = value.EnumValueOf<CardContextResult>(); } }
        }

        /// <summary>
        /// Request id which identifies the add card request
        /// </summary>
        [XmlAttribute("requestId")]
        public String RequestId { get; set; }

        /// <summary>
        /// Error description if the card context result was Error
        /// </summary>
        [XmlAttribute("errorText")]
        public String ErrorText { get; set; }

        /// <summary>
        /// Error title if the card context result was Error
        /// </summary>
        [XmlAttribute("errorTitle")]
        public String ErrorTitle { get; set; }

        /// <summary>
        /// Service element which contains the store service id
        /// </summary>
        [XmlElement]
        public Service Service { get; set; }

        /// <summary>
        /// Locale element which contains language and country elements
        /// </summary>
        [XmlElement]
        public Locale Locale { get; set; }

        /// <summary>
        /// Device element, which contains number of device element attributes
        /// </summary>
        [XmlElement]
        public Device Device { get; set; }

        /// <summary>
        /// Mobile network element, which contains information about the phone
        /// mobile network provider, country and connection.
        /// </summary>
        [XmlElement]
        public MobileNetwork MobileNetwork { get; set; }

        /// <summary>
        /// Payment methods element, which contains, the available payment
        /// methods information.
        /// </summary>
        [XmlElement]
        public PaymentMethods PaymentMethods { get; set; }

        /// <summary>
        /// Card billing addresses element
        /// </summary>
        [XmlElement]
        public CardBillingAddresses CardBillingAddresses { get; set; }

        /// <summary>
        /// Buyer address element
        /// </summary>
        [XmlElement]
        public BuyerAddress BuyerAddress { get; set; }

        /// <summary>
        /// Configuration data element, which contains the information,
        /// what fields does these addcard requests require.
        /// </summary>
        [XmlElement]
        public ConfigurationData Configuration { get; set; }
    }
}
