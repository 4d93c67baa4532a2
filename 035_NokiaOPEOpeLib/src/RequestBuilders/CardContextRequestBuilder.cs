/*
 * Builds the card-context POST request and, as a side step, records the caller's locale, device
 * and mobile network in SessionData as AddCardCustomerInformation. The XML body, request address
 * and OAuth header come from the base RequestBuilder helpers, in that order, and the transport
 * factory combines them.
 */
#region

using System.Xml.Serialization;
using Nokia.OPE.OpeLib.General;
using Nokia.OPE.OpeLib.Models;
using Nokia.OPE.OpeLib.Models.DataTypes.AddCard;
using Nokia.OPE.OpeLib.RequestInfo;

#endregion

namespace Nokia.OPE.OpeLib.RequestBuilders
{
    internal class CardContextRequestBuilder : RequestBuilder
    {
        public CardContextRequestBuilder(SessionData sessionData) : base(sessionData)
        {
        }

        public override Utilities.HttpTransport PrepareRequest(RequestParams reqParams)
        {
            Utilities.Logger.GetInstance().AddEntry("Preparing a CardContextRequest.", LogCategory);
            var request = new CardContextRequest(SessionData, (CardContextRequestParams) reqParams);

            // These values are copied from the request model rather than from reqParams, so they
            // are whatever the CardContextRequest constructor produced. Anything holding this same
            // SessionData sees the replaced value.
            SessionData.AddCardCustomerInformation = new AddCardCustomerInformation
                                                     {
                                                         Locale = request.Locale,
                                                         Device = request.Device,
                                                         MobileNetwork = request.MobileNetwork
                                                     };

            var requestData = GenerateRequestXml(request, typeof(CardContextRequest));
            var uri = GenerateRequestURI(SessionData.OpeSettings.OpeEnvironment, RequestType.CardContext);
            var authHeader = GenerateAuthHeader(uri, "POST", requestData);
            Utilities.Logger.GetInstance().AddEntry("URI: " + uri, LogCategory);
            // Index 0 is the serialized XML body; index 1 holds the content-type entry.
            Utilities.Logger.GetInstance().AddEntry("Content: " + requestData[0].Value, LogCategory);
            return Ope.HttpTransportFactory.GetHttpTransport(uri, "POST", authHeader,
                                                              requestData);
        }
    }
}
