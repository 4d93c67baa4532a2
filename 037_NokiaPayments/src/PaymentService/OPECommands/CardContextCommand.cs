/*
 * Requests card context from the OPE service. The URI is the configured domain with a fixed path
 * appended, so the domain should carry no trailing slash.
 */
using Nokia.Payments.PaymentService.XmlData;
using System;

namespace Nokia.Payments.PaymentService.OPECommands
{
    public class CardContextCommand : OPECommandBase<CardContextRequestType, CardContextResponseType>
    {
        public CardContextCommand(CardContextRequestType request, IPaymentSettings settings)
            :base(request, settings) { }

        public override Uri FullRequestUri
        {
            get { return new Uri(ServiceDomain + "/dcommacapi/1.0/customer/cardcontext?method=GET"); }
        }
    }
}
