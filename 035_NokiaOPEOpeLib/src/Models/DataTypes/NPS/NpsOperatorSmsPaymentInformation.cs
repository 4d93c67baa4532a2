using Nokia.OPE.OpeLib.Utilities;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Nokia.OPE.OpeLib.Models.DataTypes.NPS
{
    /// <summary>
    /// <para>
    /// The OperatorPaymentInformation is mobile operator that has been selected for making
    /// payment.
    /// </para>
    /// <para>
    /// If no information about payment method in available on the service content item be
    /// purchased, OperatorSmsPaymentInformation is omitted.
    /// </para>
    /// <para>
    /// Group of multiple items may contain services, for which supported payment method list
    /// contains only SMS payment from multiple operators. If such a group is sent, it is handled
    /// as several different service items with unique scenarios and SMS values, and allowed in
    /// one message only if:
    /// </para>
    /// <para>
    /// They are from one operator
    /// </para>
    /// <para>
    /// All in the message have the same location of web site presenting the item
    /// </para>
    /// <para>
    /// All have the equal and proper value for service bundle attribute
    /// </para>
    /// <para>
    /// All have the same locale
    /// </para>
    /// <para>
    /// NOTE! One SMS message is tied to one content item fromone operator.
    /// </para>
    /// <para>
    /// The attributes: operatorName, sellerCd (sellerCd, too, bought in SMS message) and
    /// shortCode must match those stored in the payment system.
    /// </para>
    /// </summary>
    [XmlRoot("OperatorSmsPaymentInformation", Namespace = "http://payment.example/nps")]
    public class NpsOperatorSmsPaymentInformation
    {
        /// <summary>
        /// <para>
        /// Gets or sets name of the mobile network operator. Optional attribute. 
        /// </para>
        /// <para>
        /// To be omitted from requests. Provide operatorName in
        /// OperatorContentPaymentInformation instead.
        /// </para>
        /// <para>
        /// Character length: unbounded
        /// </para>
        /// <para>
        /// Type: String
        /// </para>
        /// </summary>
        [XmlAttribute("operatorName")]
        public string OperatorName { get; set; }

        /// <summary>
        /// <para>
        /// Gets or sets short code to be used when sending payment request to the mobile network
        /// operator.
        /// </para>
        /// <para>
        /// Note! In API 4.x SMS list the shortCode is located in the Request model.
        /// </para>
        /// <para>
        /// Character length: unbounded
        /// </para>
        /// <para>
        /// Type: String
        /// </para>
        /// </summary>
        [XmlAttribute("shortCode")]
        public string ShortCode { get; set; }

        /// <summary>
        /// <para>
        /// Gets or sets list of pre-numbers attaching payment identity numer (sellerCd) given by
        /// mobile network operator together with the amount of SMS messages to be sent to make a
        /// charge.
        /// </para>
        /// </summary>
        [XmlElement("Sms", Namespace = "http://payment.example/nps")]
        public List<NpsSms> Sms { get; set; }
    }
}
