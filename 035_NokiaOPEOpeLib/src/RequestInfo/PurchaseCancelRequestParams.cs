/*
 * Input for cancelling a purchase, identified only by its transaction id as an XML attribute.
 */
#region

using System.Xml.Serialization;

#endregion

namespace Nokia.OPE.OpeLib.RequestInfo
{
    [XmlRoot]
    public class PurchaseCancelRequestParams : RequestParams
    {
        [XmlAttribute("transactionId")]
        public string TransactionId { get; set; }
    }
}
