using System.Collections.Generic;
using Nokia.Service.Media.Types.Purchase;
using Nokia.Payments.PaymentService.XmlData;

namespace Nokia.Payments.PaymentService.ServiceModels
{
    /// <summary>
    /// Outcome of a payment service call, with the service's error title and text on failure.
    /// </summary>
    public interface IServiceResponse
    {
        CallState Status { get; }

        string ErrorTitle { get; }

        string ErrorText { get; }

        PurchaseAuthorizationResponseType PurchaseAuthorizationResponse { get; set; }

        IList<ContentLink> ContentLinks { get; set; }
    }

    /// <summary>
    /// A service response with the parsed answer of the call.
    /// </summary>
    public interface IServiceResponse<TPayload> : IServiceResponse
    {
        TPayload Payload { get; }
    }
}
