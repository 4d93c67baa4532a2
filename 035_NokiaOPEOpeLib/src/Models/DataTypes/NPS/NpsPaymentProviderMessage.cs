namespace Nokia.OPE.OpeLib.Models.DataTypes.NPS
{
    using System.Xml.Serialization;
    using General;
    using Utilities;

    /// <summary>
    /// This message represents the designated payment provider for this payment method.
    /// </summary>
    [XmlRoot("PaymentProviderMessage", Namespace = "http://payment.ovi.com/nps")]
    public class NpsPaymentProviderMessage
    {
        /// <summary>
        /// Typed showTime value. It is excluded from XML and carried by ShowTimeString.
        /// </summary>
        [XmlIgnore]
        public ShowTime? ShowTime { get; set; }

        /// <summary>
        /// Defines when the message is shown to the user.
        /// </summary>
        [XmlAttribute("showTime")]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never), System.ComponentModel.Browsable(false)]
        public string ShowTimeString
        {
            get
            {
                // The cast is qualified by the enum type because the property and the enum share
                // the name ShowTime. A null value means the showTime attribute is not written.
                return ShowTime != null ? ((ShowTime)ShowTime).StringValueOf() : null;
            }
            set
            {
                // Null keeps the current ShowTime, so a message without showTime does not reset
                // it.
                if (value != null)
                {
                    ShowTime = value.EnumValueOf<ShowTime>();
                }
            }
        }
        /// <summary>
        /// An optional title for the Payment Provider Message
        /// </summary>
        [XmlAttribute("title")]
        public string Title { get; set; }
        /// <summary>
        /// An optional title for a button on the Payment Provider Message screen
        /// </summary>
        [XmlAttribute("acceptTitle")]
        public string AcceptTitle { get; set; }
        /// <summary>
        /// The language of this particular message
        /// </summary>
        [XmlAttribute("language")]
        public string Language { get; set; }
        /// <summary>
        /// The message containing information about the PSP this one belongs to
        /// </summary>
        [XmlText]
        public string Message { get; set; }
    }
}
