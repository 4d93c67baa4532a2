/*
 * Input for a purchase-information request: whether to create a new session and whether the
 * purchase is a subscription, both written as boolean attributes.
 */
#region

using System.Xml.Serialization;

#endregion

namespace Nokia.OPE.OpeLib.RequestInfo
{
    [XmlRoot]
    public class PurchaseInformationRequestParams : RequestParams
    {
        [XmlAttribute("createNewSession")]
        public bool CreateNewSession { get; set; }

        [XmlAttribute("isSubscription")]
        public bool IsSubscription { get; set; }
    }
}
