// Stand-in for the payment service: dispatches each request path the payment libraries build.
using System;
using System.Net;

namespace PaymentService
{
    public sealed class PaymentRouter
    {
        private const string PurchaseApi = "/operest/1.1/";
        private const string CardApi = "/dcommacapi/1.0/";

        private readonly PurchaseRoutes _purchases;
        private readonly CardRoutes _cards;

        public PaymentRouter(PaymentServiceHost host, CardRules rules)
        {
            this._purchases = new PurchaseRoutes(host, rules);
            this._cards = new CardRoutes(host.Accounts, rules);
        }

        public ServiceAnswer Handle(ServiceRequest request)
        {
            if (request.Document == null || request.Document.Root == null)
            {
                return ServiceAnswer.Text(HttpStatusCode.BadRequest, "missing content");
            }

            var path = request.Path;
            switch (Route(path))
            {
                case "purchase":
                    return this._purchases.Information(request);
                case "customer/purchases/authorize":
                    return this._purchases.Authorize(request);
                case "customer/purchases":
                case "customer/purchases/subscription":
                    return this._purchases.Purchase(request);
                case "customer/payment":
                case "customer/payment/subscription":
                    return this._purchases.PaymentStatus(request);
                case "customer/payment/instruments/delete":
                    return this._purchases.DeleteInstrument(request);
                case "card:customer/cardcontext":
                    return this._cards.CardContext(request);
                case "card:customer/addcard":
                    return this._cards.AddCard(request);
                default:
                    return ServiceAnswer.Text(HttpStatusCode.NotFound, "unknown request " + path);
            }
        }

        private static string Route(string path)
        {
            var purchase = path.IndexOf(PurchaseApi, StringComparison.Ordinal);
            if (purchase >= 0)
            {
                return path.Substring(purchase + PurchaseApi.Length);
            }

            var card = path.IndexOf(CardApi, StringComparison.Ordinal);
            return card >= 0 ? "card:" + path.Substring(card + CardApi.Length) : path;
        }
    }
}
