/*
 * Sends an add-card request to the OPE service at a fixed path under the configured domain, using
 * the POST body and XML handling of OPECommandBase.
 */
using System;
using Nokia.Payments.PaymentService.XmlData;

namespace Nokia.Payments.PaymentService.OPECommands
{

    public class AddCardCommand : OPECommandBase<AddCardRequestType, AddCardResponseType>
    {
        public AddCardCommand(AddCardRequestType request, IPaymentSettings settings)
            : base(request, settings) { }

        public override Uri FullRequestUri
        {
            get { return new Uri(ServiceDomain + "/dcommacapi/1.0/customer/addcard?method=PUT"); }
        }
    }
}
