/*
 * Input for a delivery notification: the transaction it refers to and a DeliveryStatus value,
 * which XmlSerializer writes as text in an attribute.
 */
#region

using System.Xml.Serialization;
using Nokia.OPE.OpeLib.General;

#endregion

namespace Nokia.OPE.OpeLib.RequestInfo
{
    [XmlRoot]
    public class PurchaseDeliveryRequestParams : RequestParams
    {
        [XmlAttribute("status")]
        public DeliveryStatus Status { get; set; }

        [XmlAttribute("transactionId")]
        public string TransactionId { get; set; }
    }
}
