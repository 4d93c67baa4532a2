/*
 * Carries the outcome of a payment service call: a CallState, an optional error title and text,
 * and, in the generic form, a typed payload. Status, errors and payload are fixed at construction.
 * The purchase authorization response and content links can be set afterwards.
 */
using System.Collections.Generic;
using Nokia.Service.Media.Types.Purchase;
using Nokia.Payments.PaymentService.XmlData;

namespace Nokia.Payments.PaymentService.ServiceModels
{
    /// <summary>
    /// Class definition for Service Response Sent by Payment Service Interface
    /// </summary>
    public sealed class ServiceResponse : IServiceResponse
    {
        /// <summary>
        /// Leaves ErrorTitle and ErrorText null.
        /// </summary>
        public ServiceResponse(CallState state)
        {
            Status = state;
        }

        public ServiceResponse(CallState state, string errorTitle, string errorText)
        {
            Status = state;
            ErrorTitle = errorTitle;
            ErrorText = errorText;
        }

        public PurchaseAuthorizationResponseType PurchaseAuthorizationResponse { get; set; }

        public IList<ContentLink> ContentLinks { get; set; }

        public CallState Status { get; private set; }

        public string ErrorTitle { get; private set; }

        public string ErrorText { get; private set; }
    }

    /// <summary>
    /// Class definition for Service Response Sent by Payment Service Interface
    /// </summary>
    internal sealed class ServiceResponse<TPayload> : IServiceResponse<TPayload>
    {
        /// <summary>
        /// Payload defaults to default(TPayload), so passing only a status gives a status-only
        /// response with no error texts.
        /// </summary>
        public ServiceResponse(CallState status, TPayload payload = default(TPayload))
        {
            Status = status;
            Payload = payload;
        }

        public ServiceResponse(CallState status, TPayload payload, string errorTitle, string errorText)
        {
            Status = status;
            Payload = payload;
            ErrorText = errorText;
            ErrorTitle = errorTitle;
        }

        /// <summary>
        /// Leaves Payload at default(TPayload), while ErrorTitle and ErrorText keep the values
        /// passed, including null.
        /// </summary>
        public ServiceResponse(CallState status, string errorTitle, string errorText)
        {
            Status = status;
            ErrorText = errorText;
            ErrorTitle = errorTitle;
        }

        public CallState Status { get; private set; }

        public TPayload Payload { get; private set; }

        public string ErrorTitle { get; private set; }

        public string ErrorText { get; private set; }

        /// <summary>
        /// Unlike the constructor-set properties, these two have public setters and are filled in
        /// after construction.
        /// </summary>
        public PurchaseAuthorizationResponseType PurchaseAuthorizationResponse { get; set; }

        public IList<ContentLink> ContentLinks { get; set; }
    }
}
