/*
 * Turns add-card parameters into a signed HTTP POST. The base RequestBuilder serializes an
 * AddCardRequest model to XML, picks the add-card address and builds an OAuth header from that
 * address and body, then the transport factory wraps all three into one HttpTransport.
 */
#region

using System.Xml.Serialization;
using Nokia.OPE.OpeLib.General;
using Nokia.OPE.OpeLib.Models;
using Nokia.OPE.OpeLib.RequestInfo;

#endregion

namespace Nokia.OPE.OpeLib.RequestBuilders
{
    internal class AddCardRequestBuilder : RequestBuilder
    {
        public AddCardRequestBuilder(SessionData sessionData) : base(sessionData)
        {
        }

        public override Utilities.HttpTransport PrepareRequest(RequestParams reqParams)
        {
            Utilities.Logger.GetInstance().AddEntry("Preparing a AddCardRequest.", LogCategory);
            // The cast throws InvalidCastException if the caller passes a different RequestParams
            // subtype.
            var request = new AddCardRequest(SessionData, (AddCardRequestParams) reqParams);
            var requestData = GenerateRequestXml(request, typeof(AddCardRequest));
            var uri = GenerateRequestURI(SessionData.OpeSettings.OpeEnvironment, RequestType.AddCard);
            // This runs after serialization because the XML body entries are handed to the header
            // generation along with the address.
            var authHeader = GenerateAuthHeader(uri, "POST", requestData);
            Utilities.Logger.GetInstance().AddEntry("URI: " + uri, LogCategory);
            return Ope.HttpTransportFactory.GetHttpTransport(uri, "POST", authHeader,
                                                              requestData);
        }
    }
}
