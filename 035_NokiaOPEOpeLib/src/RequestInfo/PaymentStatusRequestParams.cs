/*
 * Input for a payment-status query: the transaction id plus a flag that switches the request
 * address to its subscription variant.
 */
#region

using System.Xml.Serialization;

#endregion

namespace Nokia.OPE.OpeLib.RequestInfo
{
    [XmlRoot]
    public class PaymentStatusRequestParams : RequestParams
    {
        [XmlAttribute("isSubscription")]
        public bool IsSubscription { get; set; }

        [XmlAttribute("transactionId")]
        public string TransactionId { get; set; }
    }
}
