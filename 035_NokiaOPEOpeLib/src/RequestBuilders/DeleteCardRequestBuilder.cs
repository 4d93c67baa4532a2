/*
 * Builds the POST that deletes a stored payment instrument. DeleteCardRequestParams is wrapped in
 * a DeleteStoredInstrumentRequest model, serialized to XML, addressed under the delete-card path
 * and signed with an OAuth header over that address and body.
 */
#region

using System.Xml.Serialization;
using Nokia.OPE.OpeLib.General;
using Nokia.OPE.OpeLib.Models;
using Nokia.OPE.OpeLib.RequestInfo;

#endregion

namespace Nokia.OPE.OpeLib.RequestBuilders
{
    internal class DeleteCardRequestBuilder : RequestBuilder
    {
        public DeleteCardRequestBuilder(SessionData sessionData) : base(sessionData)
        {
        }

        public override Utilities.HttpTransport PrepareRequest(RequestParams reqParams)
        {
            Utilities.Logger.GetInstance().AddEntry("Preparing a DeleteCardRequest.", LogCategory);
            // Only the model type is given to the serializer, so its XML mapping, not the params
            // class's, shapes the request body.
            var request = new DeleteStoredInstrumentRequest(SessionData, (DeleteCardRequestParams) reqParams);
            var requestData = GenerateRequestXml(request, typeof(DeleteStoredInstrumentRequest));
            var uri = GenerateRequestURI(SessionData.OpeSettings.OpeEnvironment, RequestType.DeleteCard);
            var authHeader = GenerateAuthHeader(uri, "POST", requestData);
            Utilities.Logger.GetInstance().AddEntry("URI: " + uri, LogCategory);
            Utilities.Logger.GetInstance().AddEntry("Content: " + requestData[0].Value, LogCategory);
            return Ope.HttpTransportFactory.GetHttpTransport(uri, "POST", authHeader,
                                                              requestData);
        }
    }
}
