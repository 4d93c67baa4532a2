/*
 * Receives the reply to an add-card request. XmlSerializer fills the request id, result code,
 * error text and error title attributes, and the address and card error child elements.
 */
using System.Xml.Serialization;
using Nokia.OPE.OpeLib.General;
using Nokia.OPE.OpeLib.Utilities;
using System.ComponentModel;
using AddressErrors = Nokia.OPE.OpeLib.Models.DataTypes.AddCard.AddressErrors;
using CardErrors = Nokia.OPE.OpeLib.Models.DataTypes.AddCard.CardErrors;

namespace Nokia.OPE.OpeLib.Models
{
    [XmlRoot(Namespace = "http://www.payment.example/dcommacapi")]
    public class AddCardResponse
    {
        [XmlAttribute("requestId")]
        public string RequestId { get; set; }

        [XmlIgnore]
        public AddCardResult? Result { get; set; }

        /// <summary>
        /// Proxy for Result, which is kept out of the XML. A null Result yields null, so the
        /// attribute is omitted; the setter skips null, so Result stays unset.
        /// </summary>
        [XmlAttribute("result")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public string ResultString
        {
            get { return Result != null ? Result.StringValueOf() : null; }
            set { if (value != null) Result = value.EnumValueOf<AddCardResult>(); }
        }

        [XmlAttribute("errorText")]
        public string ErrorText { get; set; }

        [XmlAttribute("errorTitle")]
        public string ErrorTitle { get; set; }

        [XmlElement]
        public AddressErrors AddressErrors { get; set; }

        [XmlElement]
        public CardErrors CardErrors { get; set; }
    }
}
