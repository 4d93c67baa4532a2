/*
 * Builds the purchase-authorization POST. The params carry price, currency, product, stored
 * instrument and card security code; they become a PurchaseAuthorizationRequest model that is
 * serialized to XML, addressed under the authorize path and signed with an OAuth header.
 */
#region

using System.Xml.Serialization;
using Nokia.OPE.OpeLib.General;
using Nokia.OPE.OpeLib.Models;
using Nokia.OPE.OpeLib.RequestInfo;

#endregion

namespace Nokia.OPE.OpeLib.RequestBuilders
{
    internal class PurchaseAuthorizationRequestBuilder : RequestBuilder
    {
        public PurchaseAuthorizationRequestBuilder(SessionData sessionData) : base(sessionData)
        {
        }

        public override Utilities.HttpTransport PrepareRequest(RequestParams reqParams)
        {
            Utilities.Logger.GetInstance().AddEntry("Preparing a PurchaseAuthorizationRequest.", LogCategory);
            var request = new PurchaseAuthorizationRequest(SessionData, (PurchaseAuthorizationRequestParams) reqParams);
            var requestData = GenerateRequestXml(request, typeof(PurchaseAuthorizationRequest));
            var uri = GenerateRequestURI(SessionData.OpeSettings.OpeEnvironment, RequestType.PurchaseAuthorization);
            // The header takes the finished XML body, so serialization has to happen before this
            // line.
            var authHeader = GenerateAuthHeader(uri, "POST", requestData);
            // Only the address is logged here, not the body.
            Utilities.Logger.GetInstance().AddEntry("URI: " + uri, LogCategory);
            return Ope.HttpTransportFactory.GetHttpTransport(uri, "POST", authHeader,
                                                              requestData);
        }
    }
}
