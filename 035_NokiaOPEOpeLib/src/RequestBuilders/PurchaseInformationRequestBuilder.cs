/*
 * Builds the purchase-information POST. It copies the model's CustomerInformation into SessionData
 * before the body is serialized, then addresses, signs and wraps the request through the base
 * RequestBuilder helpers.
 */
#region

using System.Xml.Serialization;
using Nokia.OPE.OpeLib.General;
using Nokia.OPE.OpeLib.Models;
using Nokia.OPE.OpeLib.RequestInfo;

#endregion

namespace Nokia.OPE.OpeLib.RequestBuilders
{
    internal class PurchaseInformationRequestBuilder : RequestBuilder
    {
        public PurchaseInformationRequestBuilder(SessionData sessionData) : base(sessionData)
        {
        }

        public override Utilities.HttpTransport PrepareRequest(RequestParams reqParams)
        {
            Utilities.Logger.GetInstance().AddEntry("Preparing a PurchaseInformationRequest.", LogCategory);
            var request = new PurchaseInformationRequest(SessionData, (PurchaseInformationRequestParams) reqParams);
            // This overwrites any CustomerInformation left on the same SessionData by an earlier
            // request, such as a purchase or payment-status call.
            SessionData.CustomerInformation = request.CustomerInformation;
            var requestData = GenerateRequestXml(request, typeof(PurchaseInformationRequest));
            // No subscription flag is passed, so isSubscription stays false. The
            // purchase-information path does not vary with it anyway.
            var uri = GenerateRequestURI(SessionData.OpeSettings.OpeEnvironment, RequestType.PurchaseInformation);
            var authHeader = GenerateAuthHeader(uri, "POST", requestData);
            Utilities.Logger.GetInstance().AddEntry("URI: " + uri, LogCategory);
            Utilities.Logger.GetInstance().AddEntry("Content: " + requestData[0].Value, LogCategory);
            return Ope.HttpTransportFactory.GetHttpTransport(uri, "POST", authHeader,
                                                              requestData);
        }
    }
}
