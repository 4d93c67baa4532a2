/*
 * Builds the purchase POST for a product at a given price and currency, recording the model's
 * CustomerInformation in SessionData first. The IsSubscription flag in the params decides whether
 * the address uses the subscription purchase path or the ordinary one. Both the XML body and that
 * address feed the OAuth header.
 */
#region

using System.Xml.Serialization;
using Nokia.OPE.OpeLib.General;
using Nokia.OPE.OpeLib.Models;
using Nokia.OPE.OpeLib.RequestInfo;

#endregion

namespace Nokia.OPE.OpeLib.RequestBuilders
{
    internal class PurchaseRequestBuilder : RequestBuilder
    {
        public PurchaseRequestBuilder(SessionData sessionData) : base(sessionData)
        {
        }

        public override Utilities.HttpTransport PrepareRequest(RequestParams reqParams)
        {
            Utilities.Logger.GetInstance().AddEntry("Preparing a PurchaseRequest.", LogCategory);
            var request = (PurchaseRequestParams) reqParams;
            var model = new PurchaseRequest(SessionData, request);
            // This replaces whatever an earlier request stored on this SessionData.
            SessionData.CustomerInformation = model.CustomerInformation;
            var requestData = GenerateRequestXml(model, typeof(PurchaseRequest));

            // With IsSubscription true the subscription purchase path is used; false picks the
            // ordinary purchase path.
            var uri = GenerateRequestURI(SessionData.OpeSettings.OpeEnvironment, RequestType.Purchase,
                                         request.IsSubscription);

            var authHeader = GenerateAuthHeader(uri, "POST", requestData);
            Utilities.Logger.GetInstance().AddEntry("URI: " + uri, LogCategory);
            Utilities.Logger.GetInstance().AddEntry("Content: " + requestData[0].Value, LogCategory);
            return Ope.HttpTransportFactory.GetHttpTransport(uri, "POST", authHeader,
                                                              requestData);
        }
    }
}
