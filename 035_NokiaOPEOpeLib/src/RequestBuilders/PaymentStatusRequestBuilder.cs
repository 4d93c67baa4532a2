/*
 * Builds the payment-status POST for a transaction, storing the model's CustomerInformation in
 * SessionData before serializing. The params' IsSubscription flag is passed through to address
 * generation, which chooses between the subscription path and the plain payment path.
 */
#region

using System.Xml.Serialization;
using Nokia.OPE.OpeLib.General;
using Nokia.OPE.OpeLib.Models;
using Nokia.OPE.OpeLib.RequestInfo;

#endregion

namespace Nokia.OPE.OpeLib.RequestBuilders
{
    internal class PaymentStatusRequestBuilder : RequestBuilder
    {
        public PaymentStatusRequestBuilder(SessionData sessionData) : base(sessionData)
        {
        }

        public override Utilities.HttpTransport PrepareRequest(RequestParams reqParams)
        {
            Utilities.Logger.GetInstance().AddEntry("Preparing a PaymentStatusRequest.", LogCategory);
            // The params are kept in their own variable because IsSubscription is read again when
            // the address is built.
            var request = (PaymentStatusRequestParams) reqParams;
            var model = new PaymentStatusRequest(SessionData, request);
            SessionData.CustomerInformation = model.CustomerInformation;
            var requestData = GenerateRequestXml(model, typeof(PaymentStatusRequest));

            // For example, IsSubscription true selects the subscription payment path, while false
            // (the default) selects the plain one.
            var uri = GenerateRequestURI(SessionData.OpeSettings.OpeEnvironment, RequestType.PaymentStatus,
                                         request.IsSubscription);

            var authHeader = GenerateAuthHeader(uri, "POST", requestData);
            Utilities.Logger.GetInstance().AddEntry("URI: " + uri, LogCategory);
            Utilities.Logger.GetInstance().AddEntry("Content: " + requestData[0].Value, LogCategory);
            return Ope.HttpTransportFactory.GetHttpTransport(uri, "POST", authHeader,
                                                              requestData);
        }
    }
}
