namespace Nokia.OPE.OpeLib.Models.DataTypes.NPS
{
    using System.Xml.Serialization;
    using General;
    using Utilities;

    /// <summary>
    /// This message denotes which payment provider message belongs to and the paymentGateway attribute is a 
    /// vendor specific string of the specific PSP.
    /// </summary>
    [XmlRoot("PaymentProvider", Namespace = "http://payment.ovi.com/nps")]
    public class NpsPaymentProvider
    {
        /// <summary>
        /// Provider identifier, kept as plain attribute text.
        /// </summary>
        [XmlAttribute("id")]
        public string Id { get; set; }

        /// <summary>
        /// Typed provider result. It is written as the result attribute via ResultString.
        /// </summary>
        [XmlIgnore]
        public PaymentProviderResult? Result { get; set; }

        [XmlAttribute("result")]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never), System.ComponentModel.Browsable(false)]
        public string ResultString
        {
            get
            {
                return Result != null ? ((PaymentProviderResult)Result).StringValueOf() : null;
            }
            set
            {
                // A null value leaves Result unchanged. Only real text is parsed into the enum.
                if (value != null)
                {
                    Result = value.EnumValueOf<PaymentProviderResult>();
                }
            }
        }

        /// <summary>
        /// Gateway text is passed through as is, with no parsing.
        /// </summary>
        [XmlAttribute("paymentGateway")]
        public string PaymentGateway { get; set; }
    }
}
