/*
 * Empty base type for request inputs. Each XmlInclude registers a derived type, so an
 * XmlSerializer built for RequestParams can handle an instance of it and writes an xsi:type marker
 * naming that type.
 */
#region

using System.Xml.Serialization;

#endregion

namespace Nokia.OPE.OpeLib.RequestInfo
{
    [XmlInclude(typeof(PurchaseCancelRequestParams))]
    [XmlInclude(typeof(PurchaseHistoryRequestParams))]
    [XmlRoot]
    [XmlInclude(typeof(AddCardRequestParams))]
    [XmlInclude(typeof(PurchaseDeliveryRequestParams))]
    [XmlInclude(typeof(CardContextRequestParams))]
    [XmlInclude(typeof(DeleteCardRequestParams))]
    [XmlInclude(typeof(PurchaseInformationRequestParams))]
    [XmlInclude(typeof(PurchaseAuthorizationRequestParams))]
    public class RequestParams
    {
    }
}
