/*
 * Models a purchase reply exchanged as XML through XmlSerializer. The root element uses the
 * namespace from a constant, the outcome and error fields map to attributes, and the nested parts
 * map to child elements. The Result enum is not serialized itself; the string property
 * ResultString stands in for it.
 */
using System;
using System.Xml.Serialization;
using Nokia.OPE.OpeLib.General;
using Nokia.OPE.OpeLib.Models.DataTypes.NPS;
using Nokia.OPE.OpeLib.Models.DataTypes.OPE;
using Nokia.OPE.OpeLib.Utilities;
using System.ComponentModel;

namespace Nokia.OPE.OpeLib.Models
{
    [XmlRoot(Namespace = Constants.OPE_NAMESPACE_URI)]
    public class PurchaseResponse
    {
        /// <summary>
        /// Nullable so that a reply without a result attribute leaves it null.
        /// </summary>
        [XmlIgnore]
        public PurchaseResult? Result { get; set; }

        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [XmlAttribute("result")]
        public String ResultString
        {
            // When Result is null the getter returns null, and XmlSerializer then writes no result
            // attribute at all.
            get { return Result == null ? null : XmlExtensions.StringValueOf(Result); }
            // A null value is ignored and leaves Result unchanged; any other text is converted by
            // XmlExtensions.EnumValueOf.
            set { if (value != null) Result = XmlExtensions.EnumValueOf<PurchaseResult>(value); }
        }

        [XmlAttribute("errorText")]
        public string ErrorText { get; set; }

        [XmlAttribute("errorTitle")]
        public string ErrorTitle { get; set; }

        [XmlAttribute("subscriptionId")]
        public string SubscriptionId { get; set; }

        [XmlElement]
        public Service Service { get; set; }

        [XmlElement]
        public PurchaseSession PurchaseSession { get; set; }

        [XmlElement]
        public Products Products { get; set; }

        [XmlElement]
        public CustomerInformation CustomerInformation { get; set; }

        [XmlElement]
        public PaymentInstrument PaymentInstrument { get; set; }

        /// <summary>
        /// This is the only child element that overrides the root's namespace.
        /// </summary>
        [XmlElement(Namespace = "http://payment.ovi.com/nps")]
        public NpsAuthorization Authorization { get; set; }
    }
}
