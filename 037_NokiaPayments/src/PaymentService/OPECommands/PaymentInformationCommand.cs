/*
 * Queries purchase information from the OPE service by posting a serialized request to a fixed
 * path under the configured domain, exposing the parsed reply through OPEResponse.
 */
using System;
using Nokia.Payments.PaymentService.XmlData;

namespace Nokia.Payments.PaymentService.OPECommands
{
    /// <summary>
    /// Payment Information
    /// </summary>
    public class PaymentInformationCommand : OPECommandBase<PurchaseInformationRequestType, PurchaseInformationResponseType>
    {
        public PaymentInformationCommand(PurchaseInformationRequestType request, IPaymentSettings settings)
            : base(request, settings)
        { }

        public override Uri FullRequestUri
        {
            get { return new Uri(ServiceDomain + "/operest/1.1/purchase?method=GET"); }
        }
    }
}
