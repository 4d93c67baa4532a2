/*
 * Sends a purchase authorization request to the OPE service and exposes the parsed authorization
 * reply through OPEResponse. Its path uses a different API root from the card commands.
 */
using System;
using Nokia.Payments.PaymentService.XmlData;

namespace Nokia.Payments.PaymentService.OPECommands
{
    /// <summary>
    /// Payment Authorization
    /// </summary>
    public class PaymentAuthorizationCommand : OPECommandBase<PurchaseAuthorizationRequestType, PurchaseAuthorizationResponseType>
    {
        public PaymentAuthorizationCommand(PurchaseAuthorizationRequestType request, IPaymentSettings settings)
            :base(request, settings)
        {}

        public override Uri FullRequestUri
        {
            get { return new Uri(ServiceDomain + "/operest/1.1/customer/purchases/authorize?method=POST"); }
        }
    }
}
